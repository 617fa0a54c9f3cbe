// Stand-in for the Unity engine and its UI: only the members the game's scripts call; nothing is
// drawn. Scene plays the host's part: it holds the loaded objects, starts them and delivers clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>Base of everything the engine holds.</summary>
    public class Object
    {
        public string name;

        /// <summary>The scene's active GameObjects of a type, in a GameObject[].</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return Scene.objects.Where(o => o.activeInHierarchy && type.IsInstanceOfType(o)).ToArray();
        }
    }

    /// <summary>An object of the scene: its place in the hierarchy, its components, its active state.</summary>
    public class GameObject : Object
    {
        public readonly GameObject parent;
        public bool activeSelf = true;
        private readonly List<GameObject> children = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            parent?.children.Add(this);
            Scene.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            IEnumerable<T> own = includeInactive || activeInHierarchy ? components.OfType<T>() : new T[0];
            return own.Concat(children.SelectMany(c => c.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }
    }

    /// <summary>A part attached to a GameObject.</summary>
    public class Component : Object
    {
        public GameObject gameObject;
    }

    /// <summary>A component that can be switched off.</summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>A script; Scene.Load calls its Awake and Start.</summary>
    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>A data asset.</summary>
    public class ScriptableObject : Object
    {
    }

    /// <summary>A picture, here only its name.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A sound, here only its name.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>A text file of the project.</summary>
    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Plays a sound by printing its name.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    /// <summary>A particle effect; playing it prints its name.</summary>
    public class ParticleSystem : Component
    {
        public void Play()
        {
            Console.WriteLine("particles: " + name);
        }
    }

    /// <summary>The editor's heading over fields.</summary>
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>The editor's menu entry that creates an asset.</summary>
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
    }

    /// <summary>The host's side: the loaded scene's objects, its start and a player's click.</summary>
    public static class Scene
    {
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>Calls Awake on every behaviour of the active objects, then Start, as a scene load does.</summary>
        public static void Load()
        {
            MonoBehaviour[] behaviours = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (string message in new[] { "Awake", "Start" })
            {
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        ?.Invoke(behaviour, null);
                }
            }
        }

        /// <summary>Runs the button's listeners only when it can be clicked and is shown.</summary>
        public static void Click(UI.Button button)
        {
            if (button.interactable && button.enabled && button.gameObject.activeInHierarchy) button.onClick.Invoke();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>Listeners run in turn.</summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            // A listener may replace the listeners while they run.
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>A picture on screen, filled from 0 to 1.</summary>
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    /// <summary>A text on screen.</summary>
    public class Text : Behaviour
    {
        public string text;
    }

    /// <summary>A button; Scene.Click delivers a click to it.</summary>
    public class Button : Behaviour
    {
        public bool interactable = true;
        public readonly UnityEvent onClick = new UnityEvent();
    }
}
