/*
 * Persistent singleton that writes stageData as JSON into the project's Resources/StageJson folder
 * and reads it back. execute and execute2 fire the save and load events wired in Awake. Both paths
 * hard-code stage number 1, so they address the same Stage_1 file.
 */
using UnityEngine;
using UnityEngine.Events;
using System.IO;
public class StageDataManager : MonoBehaviour {

    public static StageDataManager Instance;

    [Header("Save Stage Data")]
    public StageData stageData;

    UnityEvent saveButton = new UnityEvent();
    UnityEvent loadButton = new UnityEvent();
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;

            saveButton.AddListener(SaveData);
            loadButton.AddListener(LoadStage);
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void SaveData()
    {
        string path = string.Format("{0}/Resources/StageJson/Stage_{1}.json", Application.dataPath, 1);
        string stageJsonData = JsonUtility.ToJson(stageData);

        // The JSON is passed through myCrypt.Encrypt, and LoadStage applies myCrypt.Decrypt before
        // parsing.
        stageJsonData = myCrypt.Encrypt(stageJsonData);
        // FileMode.Create overwrites any existing file.
        using (FileStream fs = new FileStream(path, FileMode.Create))
        {
            using (StreamWriter writer = new StreamWriter(fs))
            {
                writer.Write(stageJsonData);
            }
        }
    }

    public void execute()
    {
        saveButton.Invoke();
    }
    public void execute2()
    {
        loadButton.Invoke();
    }
    public void LoadStage()
    {
        // Resources.Load takes a path relative to Resources and without the .json extension.
        TextAsset textAsset = Resources.Load<TextAsset>(string.Format("StageJson/Stage_{0}", 1));
        if(textAsset != null)
        {
            string jsonData = myCrypt.Decrypt(textAsset.ToString());
            stageData = JsonUtility.FromJson<StageData>(jsonData);
        }
        else
        {
            stageData = null;
            Debug.Log("Json is Null");
        }
    }
}
