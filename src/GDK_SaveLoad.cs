using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Saves SaveData.Instance to a file in Application.persistentDataPath and loads it back.
/// </summary>
public static class GDK_SaveLoad {
    private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(SaveData));

    private static string SavePath {
        get { return Path.Combine(Application.persistentDataPath, "SaveData.xml"); }
    }

    /// <summary>
    /// Method to write the progress in use to disk.
    /// </summary>
    public static void SaveProgress() {
        Directory.CreateDirectory(Application.persistentDataPath);
        using (FileStream stream = File.Create(SavePath)) {
            Serializer.Serialize(stream, SaveData.Instance);
        }
    }

    /// <summary>
    /// Method to read saved progress into SaveData.Instance, when there is any.
    /// </summary>
    public static void LoadProgress() {
        if (File.Exists(SavePath)) {
            using (FileStream stream = File.OpenRead(SavePath)) {
                SaveData.Instance = (SaveData)Serializer.Deserialize(stream);
            }
        }
    }

    /// <summary>
    /// Method to delete saved progress.
    /// </summary>
    public static void DeleteProgress() {
        File.Delete(SavePath);
    }
}
