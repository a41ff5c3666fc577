// Stand-in for the Unity engine: only the members that the game's scripts call, and what a host needs to run them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unity clones the original with its components and rotation; this makes a new empty
        /// object with only name and position, and gives null when T is not GameObject.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = new GameObject(original.name);
            copy.transform.position = position;
            return copy as T;
        }

        /// <summary>
        /// Unity also destroys components and waits for the frame's end; here only GameObjects are
        /// dropped from the list, at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;

            if (gameObject == null)
            {
                return;
            }

            gameObject.transform.SetParent(null);
            SceneManager.objects.Remove(gameObject);
        }
    }

    public class GameObject : Object
    {
        private bool active = true;
        private List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;

            if (component is Transform newTransform)
            {
                components.Remove(transform);
                transform = newTransform;
            }

            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            }
        }

        public static GameObject Find(string name)
        {
            return SceneManager.objects.Find(item => item.name == name && item.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Transform Find(string childName)
        {
            return children.Find(child => child.gameObject.name == childName);
        }

        public void Rotate(float x, float y, float z)
        {
            // Unity keeps eulerAngles within 0 to 360; this just adds, so angles can go negative.
            eulerAngles = new Vector3(eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
        }
    }

    public class RectTransform : Transform
    {
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public class Sprite : Object
    {
    }

    public class SerializeField : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            // Unity gives null when no asset exists at the path; this makes a new object named by
            // any non-empty path.
            return String.IsNullOrEmpty(path) ? null : new T { name = path };
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class InputField : MonoBehaviour
    {
        private string value = "";
        public int characterLimit;

        public string text
        {
            get { return value; }
            set { this.value = characterLimit > 0 && value.Length > characterLimit ? value.Substring(0, characterLimit) : value; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static List<GameObject> objects = new List<GameObject>();
        public static string loadedSceneName;

        public static void LoadScene(string sceneName)
        {
            // Takes effect at once here; Unity finishes the load in the next frame.
            objects = new List<GameObject>();
            loadedSceneName = sceneName;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}
