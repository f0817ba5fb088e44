/*
 * Defines the JSON-serializable records that describe a character's animation events: an Id, a
 * model prefab path, and per-animation lists of effects and sounds. Newtonsoft.Json converts them
 * in both directions. It builds each object through its default constructor, so field initializers
 * supply any field the JSON omits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CharacterTool
{
    [Serializable]
    public class EffectEventData
    {
        public string Id;
        public ModelData ModelData = new ModelData();
        public List<EventData> AnimationData = new List<EventData>();

        public static string Serialize(EffectEventData data)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(data);
        }

        public static EffectEventData Deserialize(string str)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<EffectEventData>(str);
        }
    }

    [Serializable]
    public class EventData
    {
        public string AnimationName = string.Empty;
        public EventDataType DataType = EventDataType.Animation;
        public List<EventEffect> EffectDataList = new List<EventEffect>();
        public List<EventSound> SoundDataList = new List<EventSound>();
    }

    [Serializable]
    public class ModelData
    {
        public string PrefabPath = string.Empty;
    }

    [Serializable]
    public class EventEffect : IRelease
    {
        public float Delay = 0.0f;
        public float Rotate = 0.0f;
        public bool AttachBone = false;
        /// <summary>
        /// An empty path makes GameEffectTool skip this effect.
        /// </summary>
        public string PrefabPath = string.Empty;
        /// <summary>
        /// Seconds the spawned effect lives. An entry without LifeTime gets 1 second.
        /// </summary>
        public float LifeTime = 1.0f;
        public float Scale = 1.0f;
        public string BoneName = string.Empty;
        public bool IsAutoScale = true;
        public Utility.Vector3 Offset = new Utility.Vector3();

        public void Release()
        {
        }
    }

    [Serializable]
    public class EventSound
    {
        public float Delay = 0;
        /// <summary>
        /// An empty ID makes GameEffectTool skip this sound.
        /// </summary>
        public string ID = string.Empty;
        public float Volume = 1;
    }
}
