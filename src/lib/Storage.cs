/*
 * Lazily created singleton that stores any object as JSON in PlayerPrefs under a given key and
 * flushes on each save. LoadData overwrites the fields of the object passed in, and leaves it
 * unchanged when the key is absent.
 */
using UnityEngine;


namespace lib {
	public class Storage
	{
		private static Storage instance;

		public static Storage Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new Storage();

				}
				return instance;
			}
		}

		//save
		public void SaveData<T>(string saveName, T data)
		{
			PlayerPrefs.SetString(saveName, JsonUtility.ToJson(data));
			PlayerPrefs.Save();
			Debug.Log(saveName + " is saved!");
		}

		//load
		public void LoadData<T>(string saveName, T data)
		{
			if (PlayerPrefs.HasKey(saveName))
			{
				JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString(saveName), data);
			}
		}

		//delete
		public void DeleteData(string saveName) {
			PlayerPrefs.DeleteKey(saveName);
		}

		public bool DataSaveExists(string saveName) {
			if (PlayerPrefs.HasKey(saveName)) {
				return true;
			}
			return false;
		}
	}
}
