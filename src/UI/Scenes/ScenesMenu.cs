/*
 * Builds a scene picker from the build settings. GetChapters collects scenes whose path starts
 * with scenesFolder and groups them by the first folder below it. PopulateList creates one
 * ScenesCollection per group, with a button per scene that loads it by full path and then hides
 * this menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VeldeFen.Library.UI.Scenes
{
    public class ScenesMenu : MonoBehaviour
    {
        [SerializeField] private string scenesFolder;
        [SerializeField] private ScenesCollection collectionPrefab;
        [SerializeField] private RectTransform scenes;

        private void Awake()
        {
            scenes.gameObject.SetActive(true);
            PopulateList();
        }

        private void PopulateList()
        {
            var chapters = GetChapters();
            foreach (var entry in chapters)
            {
                var collectionOfScenes = Instantiate(collectionPrefab, scenes);
                collectionOfScenes.gameObject.SetActive(true);
                collectionOfScenes.SetTitle(entry.Key);
                foreach (var scene in entry.Value)
                {
                    // The label is the file name without .unity; the click loads by path, then hides this menu.
                    collectionOfScenes.AddChapter(scene.Substring(scene.LastIndexOf('/') + 1).Replace(".unity", ""), () =>
                    {
                        // Rebuilds the full path from folder, group and remainder; each loop pass
                        // captures its own entry and scene, so every button loads its own scene.
                        SceneManager.LoadScene(scenesFolder + entry.Key + "/" + scene);
                        gameObject.SetActive(false);
                    });
                }
            }
        }

        private Dictionary<string, List<string>> GetChapters()
        {
            var listOfScenes = new Dictionary<string, List<string>>();

            for (int i = 0; i < SceneManager.sceneCountInBuildSettings; i++)
            {
                string scenePath = SceneUtility.GetScenePathByBuildIndex(i);
                // Example: with scenesFolder "Assets/Scenes/", "Assets/Scenes/Intro/Start.unity"
                // becomes group "Intro" with entry "Start.unity". A scene directly in the folder
                // has no slash left and is skipped.
                if (scenePath.StartsWith(scenesFolder))
                {
                    scenePath = scenePath.Remove(0, scenesFolder.Length);
                    if (scenePath.Contains("/"))
                    {
                        var scenePathFolders = scenePath.Split('/');
                        // This scenes is a local list that hides the scenes RectTransform field
                        // within this block.
                        if(!listOfScenes.TryGetValue(scenePathFolders[0], out List<string> scenes))
                        {
                            scenes = new List<string>();
                            listOfScenes[scenePathFolders[0]] = scenes;
                        }
                        // Deeper nesting keeps the folders below the first one with the file name.
                        scenes.Add(scenePath.Substring(scenePathFolders[0].Length + 1));
                    }
                }
            }

            return listOfScenes;
        }
    }
}
