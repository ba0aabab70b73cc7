// Stand-in for the ET framework's core (ETModel): components, entities, the scene and the
// systems that route Awake, Update and Destroy to components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ETModel
{
    public abstract class Component : IDisposable
    {
        public bool IsDisposed { get; private set; }

        public virtual void Dispose()
        {
            if (IsDisposed) { return; }
            IsDisposed = true;
            Game.EventSystem.Destroy(this);
        }
    }

    public class Entity : Component
    {
        readonly Dictionary<Type, Component> components = new Dictionary<Type, Component>();

        public K AddComponent<K>() where K : Component, new()
        {
            K component = new K();
            components.Add(typeof(K), component);
            Game.EventSystem.Awake(component);
            return component;
        }

        public K GetComponent<K>() where K : Component
        {
            Component component;
            return components.TryGetValue(typeof(K), out component) ? (K)component : null;
        }

        public override void Dispose()
        {
            if (IsDisposed) { return; }
            base.Dispose();
            foreach (Component component in components.Values.ToArray())
            {
                component.Dispose();
            }
            components.Clear();
        }
    }

    public static class Game
    {
        static Entity scene;
        static EventSystem eventSystem;

        public static Entity Scene
        {
            get { return scene ?? (scene = new Entity()); }
        }

        public static EventSystem EventSystem
        {
            get { return eventSystem ?? (eventSystem = new EventSystem()); }
        }

        public static void Close()
        {
            Scene.Dispose();
            scene = null;
        }
    }

    public abstract class AEvent
    {
        public abstract void Run();
    }
}
