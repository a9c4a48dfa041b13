using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.EventSystems;

/// <summary>
/// Builds the thumbnail list for the chosen category and records which videos are on disk.
/// </summary>
public class SetThumbs : MonoBehaviour
{
    public static SetThumbs Instance;
    public GameObject thumbContainer;
    public VideoPlayer myVideoPlayer;
    public Sprite[] thumbsArray;
    public Sprite[] VideoThumbs;
    public Sprite[] SongThumbs;

    public List<string> downloadedVideos;
    public int currentPlayingVideoNumber = -1;

    void Awake() {
        Instance = this;
    }

    void Start()
    {
        // Any other category keeps the thumbsArray set in the inspector.
        if (VideoControllersScript.videoCategory == "Video")
        {
            thumbsArray = VideoThumbs;
        }
        else if (VideoControllersScript.videoCategory == "Song")
        {
            thumbsArray = SongThumbs;
        }
        // Create thumbsArray.Length amount of thumbnails
        for (int i = 0; i < thumbsArray.Length; i++)
        {
            GameObject instance = Instantiate(thumbContainer, transform);
            // The name is used in OnThumbClick to match the clicked thumbnail with
            // downloadedVideos.
            instance.name = thumbsArray[i].name;
            // loading thumbnail sprite 
            instance.GetComponent<thumbContainer>().videoThumb.sprite = thumbsArray[i];
       
            // Adding onClickListener
            instance.GetComponent<Button>().onClick.AddListener(OnThumbClick);
            // Check that the video file is downloaded
            if ((!System.IO.File.Exists(MainSettings.Instance.DEFAULT_PATH + "/" + thumbsArray[i].name.Replace("-","")+ "/"+VideoControllersScript.videoCategory + thumbsArray[i].name.Split('-')[1] + ".mp4")))
            {

                // if it's not, Shade the thumbnail and make it non clickable
                instance.GetComponent<thumbContainer>().videoThumb.color = new Color32(255, 255, 255, 150);
                instance.GetComponent<Button>().interactable = false; 
                
            }
            else
            {
                // if it is, add it to the downloadedVideos list
                downloadedVideos.Add(thumbsArray[i].name);
            }
        }
        // Then if it is downloaded, set it to Play
        if (downloadedVideos.Count != 0)
        {
            // The first downloaded video is selected; when none is downloaded, the index stays -1.
            currentPlayingVideoNumber = 0;
        }
        VideoControllersScript.Instance.SetVideoPlayer();
        
    }

    void OnThumbClick() // clicking on the thumbnail
    {
        for (int i = 0; i < downloadedVideos.Count; i++) 
        {
            // Relies on the clicked thumbnail being the selected object; no match keeps the
            // previous index.
            if (downloadedVideos[i] == EventSystem.current.currentSelectedGameObject.name)
            {
                currentPlayingVideoNumber = i;
                break;
            }
        }
        VideoControllersScript.Instance.SetVideoPlayer();

    }
}
