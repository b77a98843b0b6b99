// Stand-in for Fabric's EventManager: records every event posted and parameter set; plays no sound.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric
{
    public class EventManager
    {
        // One event as it was posted, readable by the host.
        public class PostedEvent
        {
            public string eventName;
            public EventAction eventAction;
            public object parameter;
        }

        static EventManager _instance;

        static EventManager()
        {
            Engine.Resetting += () => _instance = null;
        }

        public static EventManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EventManager();
                }
                return _instance;
            }
        }

        // Host: every event posted, in order.
        public readonly List<PostedEvent> postedEvents = new List<PostedEvent>();

        // Host: the value last set for each (event name, parameter name).
        public readonly Dictionary<(string eventName, string parameterName), float> parameters =
            new Dictionary<(string eventName, string parameterName), float>();

        public bool PostEvent(string eventName, GameObject parentGameObject)
        {
            return PostEvent(eventName, EventAction.PlaySound, null, parentGameObject);
        }

        public bool PostEvent(string eventName, EventAction eventAction, GameObject parentGameObject)
        {
            return PostEvent(eventName, eventAction, null, parentGameObject);
        }

        /// <summary>
        /// This stub only records the event and returns true every time, ignoring parentGameObject;
        /// Fabric instead plays the event's sound on that object.
        /// </summary>
        public bool PostEvent(string eventName, EventAction eventAction, object parameter, GameObject parentGameObject)
        {
            postedEvents.Add(new PostedEvent
            {
                eventName = eventName,
                eventAction = eventAction,
                parameter = parameter
            });
            return true;
        }

        public bool SetParameter(string eventName, string parameterName, float value)
        {
            return SetParameter(eventName, parameterName, value, null);
        }

        public bool SetParameter(string eventName, string parameterName, float value, GameObject parentGameObject)
        {
            parameters[(eventName, parameterName)] = value;
            return true;
        }
    }
}
