/*
 * Copies this object's AudioSource volume into the media player's 0–100 volume at start and every
 * frame, so 0.5 becomes 50.
 */
using UnityEngine;
using System;

public class UpdateVideoVolume : MonoBehaviour
{

   public UMP.UniversalMediaPlayer uvp;
   AudioSource audiosource;
   private void Awake()
   {
       audiosource = GetComponent<AudioSource>();
   }
   void Start()
   {
       // In a 64-bit process, a zero volume sets the player to 1 instead of 0.
       if (audiosource.volume == 0f && Environment.Is64BitProcess)
       {
        uvp.Volume = 1f;
       } 
       else
       {
        uvp.Volume = audiosource.volume * 100f;
       }    
   }
   void Update()
   {

       if (audiosource.volume == 0f && Environment.Is64BitProcess)
       {
        uvp.Volume = 1f;
       } 
       else 
       {
           uvp.Volume = audiosource.volume * 100f;
       } 
   }
}
