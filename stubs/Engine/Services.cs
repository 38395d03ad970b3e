// Stand-in for the Carbon engine's service model, application flow and plug-in contracts
// (Carbon.Core.Services, Carbon.Core.AppFlow, Carbon.Plugins), with the immediate-mode GUI
// service that Unity's OnGUI would drive: here its host runs each GUI pass.
using System;
using System.Collections.Generic;
using Carbon.Core.Events;

namespace Carbon.Core.Services
{
    /// <summary>A service that the engine sets up once all are bound, and tears down before unbinding.</summary>
    public interface ISetUp
    {
        void SetUp();
        void TearDown();
    }

    /// <summary>A service that uses TService; the engine binds it in.</summary>
    public interface IUse<TService>
    {
        void Bind(TService service);
        void Unbind(TService service);
    }

    public class ServiceContext
    {
    }

    public interface IIMGUIObject
    {
        void OnGUI();
    }

    public interface IIMGUIService
    {
        void Register(IIMGUIObject guiObject);
        void Deregister(IIMGUIObject guiObject);
    }

    /// <summary>Keeps the registered objects and calls OnGUI on each when its host runs a GUI pass.</summary>
    public class IMGUIService : IIMGUIService
    {
        private readonly List<IIMGUIObject> mObjects = new List<IIMGUIObject>();

        public void Register(IIMGUIObject guiObject)
        {
            mObjects.Add(guiObject);
        }

        public void Deregister(IIMGUIObject guiObject)
        {
            mObjects.Remove(guiObject);
        }

        public void OnGUI()
        {
            foreach (IIMGUIObject guiObject in mObjects.ToArray())
            {
                guiObject.OnGUI();
            }
        }
    }
}

namespace Carbon.Core.AppFlow
{
    public enum ApplicationPhase
    {
    }

    public interface IApplicationLayer
    {
    }

    public interface IApplicationLayerSystem
    {
    }

    /// <summary>
    /// An application component that the engine delivers events to. It keeps them until
    /// ProcessReceivedEvents hands each, in order, to the handlers registered for its type, then releases it.
    /// </summary>
    public abstract class ApplicationComponentMessageBroker
    {
        private readonly Queue<EventBase> mReceivedEvents = new Queue<EventBase>();
        private readonly Dictionary<Type, List<Action<EventBase>>> mHandlers = new Dictionary<Type, List<Action<EventBase>>>();

        public void RegisterHandler<TEvent>(Action<TEvent> handler) where TEvent : EventBase
        {
            if (!mHandlers.TryGetValue(typeof(TEvent), out List<Action<EventBase>> handlers))
            {
                handlers = new List<Action<EventBase>>();
                mHandlers.Add(typeof(TEvent), handlers);
            }
            handlers.Add(evt => handler((TEvent)evt));
        }

        public void DeliverEvent(EventBase evt)
        {
            mReceivedEvents.Enqueue(evt);
        }

        protected void ProcessReceivedEvents()
        {
            while (mReceivedEvents.Count > 0)
            {
                EventBase evt = mReceivedEvents.Dequeue();
                if (mHandlers.TryGetValue(evt.GetType(), out List<Action<EventBase>> handlers))
                {
                    foreach (Action<EventBase> handler in handlers)
                    {
                        handler(evt);
                    }
                }
                evt.Release();
            }
        }
    }
}

namespace Carbon.Plugins
{
    /// <summary>Something the engine updates once a presentation frame.</summary>
    public interface IPresUpdate
    {
        string Name { get; }
        void Update();
    }
}
