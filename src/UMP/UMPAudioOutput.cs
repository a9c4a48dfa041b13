using UnityEngine;

namespace UMP {
	/// <summary>
	/// Game audio output.
	/// </summary>
	public class UMPAudioOutput : AudioOutput
	{		

		
		// Awake is called when the script instance is being loaded.
		void Awake()
		{
		}
		
	
        void OnDestroy()
        {
			
		}

		/// <summary>
		/// Receives a sample buffer with its channel layout and only writes a log line.
		/// </summary>
		void OnOutputData (float[] data, AudioChannels channels)
		{
			Debug.Log ("Handle audio output data");

		}

	}
}
