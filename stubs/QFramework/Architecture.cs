// A small working replacement for QFramework's architecture (an app framework not served by any
// registry): models, systems and utilities registered by type, models and systems initialised after
// Init returns, commands run on the architecture they are sent through, type events, and
// Singleton<T> made through the private constructor.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QFramework
{
    public interface IArchitecture
    {
        T GetModel<T>() where T : class, IModel;
        T GetSystem<T>() where T : class, ISystem;
        T GetUtility<T>() where T : class, IUtility;
        void SendCommand<T>(T command) where T : ICommand;
        void SendEvent<T>() where T : new();
        void SendEvent<T>(T e);
        IUnRegister RegisterEvent<T>(Action<T> onEvent);
    }

    public interface IModel { void SetArchitecture(IArchitecture architecture); void Init(); }
    public interface ISystem { void SetArchitecture(IArchitecture architecture); void Init(); }
    public interface IUtility { }
    public interface ICommand { void SetArchitecture(IArchitecture architecture); void Execute(); }
    public interface IUnRegister { void UnRegister(); }
    public interface IController { IArchitecture GetArchitecture(); }

    public abstract class Architecture<T> : IArchitecture where T : Architecture<T>, new()
    {
        static T instance;
        readonly Dictionary<Type, object> container = new Dictionary<Type, object>();
        readonly Dictionary<Type, Delegate> events = new Dictionary<Type, Delegate>();
        readonly List<IModel> models = new List<IModel>();
        readonly List<ISystem> systems = new List<ISystem>();

        public static IArchitecture Interface
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                    instance.Init();
                    foreach (var m in instance.models) m.Init();
                    foreach (var s in instance.systems) s.Init();
                }
                return instance;
            }
        }

        protected abstract void Init();

        public void RegisterModel<TModel>(TModel model) where TModel : IModel
        {
            model.SetArchitecture(this);
            container[typeof(TModel)] = model;
            models.Add(model);
        }

        public void RegisterSystem<TSystem>(TSystem system) where TSystem : ISystem
        {
            system.SetArchitecture(this);
            container[typeof(TSystem)] = system;
            systems.Add(system);
        }

        public void RegisterUtility<TUtility>(TUtility utility) where TUtility : IUtility => container[typeof(TUtility)] = utility;

        TI Get<TI>() where TI : class => container.TryGetValue(typeof(TI), out var o) ? (TI)o : null;
        public TModel GetModel<TModel>() where TModel : class, IModel => Get<TModel>();
        public TSystem GetSystem<TSystem>() where TSystem : class, ISystem => Get<TSystem>();
        public TUtility GetUtility<TUtility>() where TUtility : class, IUtility => Get<TUtility>();

        public void SendCommand<TCommand>(TCommand command) where TCommand : ICommand
        {
            command.SetArchitecture(this);
            command.Execute();
        }

        public void SendEvent<TEvent>() where TEvent : new() => SendEvent(new TEvent());

        public void SendEvent<TEvent>(TEvent e)
        {
            if (events.TryGetValue(typeof(TEvent), out var d)) ((Action<TEvent>)d)?.Invoke(e);
        }

        public IUnRegister RegisterEvent<TEvent>(Action<TEvent> onEvent)
        {
            events.TryGetValue(typeof(TEvent), out var d);
            events[typeof(TEvent)] = (Action<TEvent>)d + onEvent;
            return new UnRegister(() => events[typeof(TEvent)] = (Action<TEvent>)events[typeof(TEvent)] - onEvent);
        }

        class UnRegister : IUnRegister
        {
            readonly Action action;
            public UnRegister(Action action) { this.action = action; }
            void IUnRegister.UnRegister() => action();
        }
    }

    public abstract class AbstractModel : IModel
    {
        IArchitecture architecture;
        void IModel.SetArchitecture(IArchitecture a) => architecture = a;
        void IModel.Init() => OnInit();
        protected abstract void OnInit();
        protected T GetUtility<T>() where T : class, IUtility => architecture.GetUtility<T>();
    }

    public abstract class AbstractSystem : ISystem
    {
        IArchitecture architecture;
        void ISystem.SetArchitecture(IArchitecture a) => architecture = a;
        void ISystem.Init() => OnInit();
        protected abstract void OnInit();
        protected T GetSystem<T>() where T : class, ISystem => architecture.GetSystem<T>();
        protected IUnRegister RegisterEvent<T>(Action<T> onEvent) => architecture.RegisterEvent(onEvent);
    }

    public abstract class AbstractCommand : ICommand
    {
        IArchitecture architecture;
        void ICommand.SetArchitecture(IArchitecture a) => architecture = a;
        void ICommand.Execute() => OnExecute();
        protected abstract void OnExecute();
        protected T GetModel<T>() where T : class, IModel => architecture.GetModel<T>();
        protected T GetSystem<T>() where T : class, ISystem => architecture.GetSystem<T>();
        protected void SendEvent<T>() where T : new() => architecture.SendEvent<T>();
        protected void SendEvent<T>(T e) => architecture.SendEvent(e);
    }

    public static class ControllerExtensions
    {
        public static T GetModel<T>(this IController self) where T : class, IModel => self.GetArchitecture().GetModel<T>();
        public static void SendCommand<T>(this IController self, T command) where T : ICommand => self.GetArchitecture().SendCommand(command);
    }

    public abstract class Singleton<T> where T : Singleton<T>
    {
        protected static T mInstance;

        public static T Instance => mInstance ?? (mInstance = (T)Activator.CreateInstance(typeof(T), true));

        public virtual void Dispose() => mInstance = null;
    }

    public static class GameObjectExtensions
    {
        public static void DestroyChildren(this GameObject self)
        {
            foreach (Transform child in self.transform) UnityEngine.Object.Destroy(child.gameObject);
        }
    }
}
