/*
 * One titled group in the scene menu: SetTitle fills the header, and AddChapter clones the button
 * prefab under this object, activates and labels the copy, wires the click and returns it.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using UnityEngine.UI;

namespace VeldeFen.Library.UI.Scenes
{
    public class ScenesCollection : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI title;
        [SerializeField] private Button buttonPrefab;

        public void SetTitle(string collectionName)
        {
            title.text = collectionName;
        }

        public Button AddChapter(string chapter, UnityAction onClick)
        {
            Button button       = Instantiate(buttonPrefab, transform);
            button.gameObject.SetActive(true);
            button.GetComponentInChildren<TextMeshProUGUI>().text = chapter;
            button.onClick.AddListener(onClick);
            return button;
        }

    }
}
