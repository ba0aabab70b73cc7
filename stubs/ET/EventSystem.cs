// Stand-in for the ET framework's EventSystem: finds the [ObjectSystem] classes and runs them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ETModel
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ObjectSystemAttribute : Attribute
    {
    }

    public abstract class ASystem
    {
        public abstract Type Type();

        internal abstract void Run(object self);
    }

    public abstract class AwakeSystem<T> : ASystem
    {
        public override Type Type() { return typeof(T); }
        internal override void Run(object self) { Awake((T)self); }
        public abstract void Awake(T self);
    }

    public abstract class UpdateSystem<T> : ASystem
    {
        public override Type Type() { return typeof(T); }
        internal override void Run(object self) { Update((T)self); }
        public abstract void Update(T self);
    }

    public abstract class DestroySystem<T> : ASystem
    {
        public override Type Type() { return typeof(T); }
        internal override void Run(object self) { Destroy((T)self); }
        public abstract void Destroy(T self);
    }

    public sealed class EventSystem
    {
        readonly List<ASystem> systems;
        readonly List<Component> live = new List<Component>();

        public EventSystem()
        {
            systems = typeof(EventSystem).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && t.IsDefined(typeof(ObjectSystemAttribute), false))
                .Select(t => (ASystem)Activator.CreateInstance(t)).ToList();
        }

        ASystem Find(Type kind, Component component)
        {
            return systems.FirstOrDefault(s => s.GetType().BaseType.GetGenericTypeDefinition() == kind && s.Type() == component.GetType());
        }

        public void Awake(Component component)
        {
            live.Add(component);
            Find(typeof(AwakeSystem<>), component)?.Run(component);
        }

        /// <summary>
        /// Every live component with an update system, whoever holds it. An exception is logged
        /// and the frame goes on.
        /// </summary>
        public void Update()
        {
            foreach (Component component in live.ToArray())
            {
                ASystem system = Find(typeof(UpdateSystem<>), component);
                if (component.IsDisposed || system == null) { continue; }
                try
                {
                    system.Run(component);
                }
                catch (Exception e)
                {
                    Log.Error(e);
                }
            }
        }

        public void Destroy(Component component)
        {
            live.Remove(component);
            Find(typeof(DestroySystem<>), component)?.Run(component);
        }
    }
}
