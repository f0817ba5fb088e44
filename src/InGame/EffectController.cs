/*
 * Owns and drives the effects played for one unit. It looks up the unit's effect event data by id,
 * takes graphic, text and user-skill effects from the object pool, ticks them each frame and
 * removes them. OnAnimationPlay starts the effects and sounds listed for an animation name.
 * OnAnimationFinished removes effects whose id equals the hash of those prefab paths. Every play
 * path returns without spawning when effects are globally disabled or the player is not visible.
 * At most one targeting graphic is tracked, and the removal methods clear that reference when its
 * effect goes.
 */
using System;
using System.Collections.Generic;
using InGame;
using SmoothMoves;
using UnityEngine;
using CharacterTool;
using Utility;

namespace InGame
{
    public class EffectController : IUpdateObject
    {

        #region Data

        /// <summary>
        /// Null when Initialize found no entry; PlayEffect and StopEffectGroup then do nothing.
        /// </summary>
        private EffectEventData _characterToolData = null;

        public RPG_Player RpgPlayer;
        public Entity Entity;
        /// <summary>
        /// The single effect started by PlayTargeting; reset to null whenever that effect is
        /// removed so a new one can be started.
        /// </summary>
        private Effect_Graphic _playingTargeting = null;
        /// <summary>
        /// Effects are added only after a successful Create and leave through Remove or RemoveAll.
        /// </summary>
        private List<Effect> _playingList = new List<Effect> (); // 현재 실행 중인 이펙트
        #endregion
        #region Event

        public EffectController (RPG_Player rpg, Entity entity)
        {
            RpgPlayer = rpg;
            Entity = entity;
        }
        public void Initialize (string id)
        {
            Enabled = true;
            // Missing data only logs a warning; the controller stays enabled and the
            // animation-driven methods become no-ops.
            _characterToolData = EffectDataManager.Instance.Find ( id );
            if ( _characterToolData == null )
            {
                Debug.LogWarning ( string.Format ( "[EffectController] CharacterAnimatonData id={0} Can't find",id ));
            }
            
        }
        public void Pause ()
        {
            for (int i=0; i<_playingList.Count; ++i)
                _playingList [i].Pause ();

            Enabled = false;
        }

        public void Resume ()
        {
            for (int i=0; i<_playingList.Count; ++i)
                _playingList [i].Resume ();

            Enabled = true;
        }


        public void Destroy ()
        {
            RemoveAll ();
        }
              
        #endregion

        #region Faction

        public void OnAnimationPlay (string name, DirectionType dir)
        {
            PlayEffect (name,dir);
        }
        public void OnAnimationFinished (string name)
        {
            StopEffectGroup (name);
        }
        private void PlayEffect (string name, DirectionType dir)
        {
            if (!BattleInfo.effectEnable)
                return;

            if (_characterToolData == null)
                return;

            if ( !RpgPlayer.IsVisible)
                return;
            
            var effectEventDatalist = _characterToolData.AnimationData.Find ( data=>  data.AnimationName == name  );
            
            if (effectEventDatalist == null)
                return;
            

            // Processing stops at the first entry with an empty PrefabPath: effects earlier in the
            // list have already started and the animation's sounds are not played.
            for(int i=0; i < effectEventDatalist.EffectDataList.Count; i++)
            {
                if(String.IsNullOrEmpty(effectEventDatalist.EffectDataList[i].PrefabPath))
                {
                    Debug.LogError(String.Format("PlayEffect Error : {0} 애니메이션({1})에 지정된 이펙트 중에 prefab이 비어 있는것이 있습니다.", _characterToolData.Id, name));
                    return;
                }
                PlayGraphic (effectEventDatalist.EffectDataList [i],dir);
            }
            // Sounds play only when the saved SFX option is on, and are positioned at the main
            // camera.
            if (LocalSave.OptionData.SFX)
            {
                for (int i=0; i<effectEventDatalist.SoundDataList.Count; i++)
                {
                    EventSound sound = effectEventDatalist.SoundDataList [i];
                    AudioController.Play (sound.ID,Camera.main.transform,sound.Volume,sound.Delay);
                }
            }
        }
        public void StopEffectGroup (string name)
        {
            if (_characterToolData == null)
                return;
            
            var effectEventDatalist = _characterToolData.AnimationData.Find ( data=> data.AnimationName == name );
            if (effectEventDatalist == null)
                return;


            for(int i=0; i < effectEventDatalist.EffectDataList.Count; i++)
            {
                // Matches the id Effect.Create derives from the same PrefabPath, so every playing
                // effect with that prefab is removed, including ones started by another animation
                // that shares the path.
                int id = (effectEventDatalist.EffectDataList [i].PrefabPath).GetHashCode ();
                Remove ( id );
            }
        }

        //모델등 지정된 이펙트 실행
        public Effect_Graphic PlayGraphic (CharacterTool.EventEffect effData, DirectionType dir)
        {
            if (!BattleInfo.effectEnable)
                return null;

            if ( !RpgPlayer.IsVisible)
                return null;
            
            if (string.IsNullOrEmpty (effData.PrefabPath))
            {
                Debug.LogError ( "PlayEffect Error : prefab path is empty");
                return null;                
            }
            Effect effect = ObjectPoolCollection.New ( UnitEffectType.Graphic );
            // A failed Create hands the pooled object straight back instead of tracking it.
            if (!effect.Create ( this, effData, dir ))
            {
                ObjectPoolCollection.Delete ( effect );
                return null;
            }
            _playingList.Add (effect);
            return effect as Effect_Graphic;
            
        }
        public Effect_Graphic PlayGraphic (int id, DirectionType dir)
        {
            if (!BattleInfo.effectEnable)
                return null;

            if ( !RpgPlayer.IsVisible)
                return null;
            
            // Non-positive ids mean no effect and give null.
            if (id <= 0)
            {
                return null;
            }
            
            Effect effect = ObjectPoolCollection.New (UnitEffectType.Graphic);
         
            if ( !effect.Create (this, id, dir))
            {
                ObjectPoolCollection.Delete ( effect );
                return null;
            }
            _playingList.Add (effect);
            return effect as Effect_Graphic;
            
        }

        public bool IsPlaying (int id)
        {
            for (int i=0; i<_playingList.Count; i++)
            {
                if (_playingList [i]._id == id)
                    return true;
            }

            return false;
        }
        public void PlayTargeting (int id, DirectionType dir)
        {
            // Only one targeting effect at a time; if PlayGraphic returned null, the field stays
            // null and the next call tries again.
            if (_playingTargeting != null)
                return ;
                
            _playingTargeting = PlayGraphic ( id, dir );
        }
        public void RemoveTargeting ()
        {
            if (_playingTargeting == null)
                return;
            
            Remove (_playingTargeting);
            _playingTargeting = null;
        }
        public Effect_NGUIText PlayText (int id, DirectionType dir)
        {
            if (!BattleInfo.effectEnable)
                return null;

            if ( !RpgPlayer.IsVisible)
                return null;
            
            if (id <= 0)
            {
                return null;
            }
            
            var effect = ObjectPoolCollection.New (UnitEffectType.Text);
            effect.Enabled = true;
            effect.InitializeEntity ();
            if ( !effect.Create ( this, id, dir ) )
            {
                ObjectPoolCollection.Delete ( effect );
                return null;
            }
            _playingList.Add ( effect );
            return effect as Effect_NGUIText;
            
        }
        public Effect_UserSkill PlayUserSkill (int id, DirectionType dir)
        {
            if (!BattleInfo.effectEnable)
                return null;

            if ( !RpgPlayer.IsVisible)
                return null;
            
            if (id <= 0)
            {
                return null;
            }
            
            var skillEff = ObjectPoolCollection.New (UnitEffectType.UserSkill);
            skillEff.Enabled = true;
            // The pooled object's GameObject is activated before Create runs.
            skillEff.GameObject.SetActive ( true );
            
            if ( !skillEff.Create ( this, id, dir ) )
            {
                ObjectPoolCollection.Delete ( skillEff );
                return null;
            }
            _playingList.Add ( skillEff );
            return skillEff as Effect_UserSkill;
            
        }

        public override void UpdateEx (float timeDelta)
        {
            for (int i=0; i<_playingList.Count; i++)
            {
                _playingList [i].UpdateEx (timeDelta);
            }
        }

        public void Remove (Effect e)
        {
            // Clearing the targeting reference lets PlayTargeting start a new one; OnDestroyed
            // returns the effect to the pool before it leaves the list.
            if (e == _playingTargeting)
                _playingTargeting = null;
            e.OnDestroyed ();
            _playingList.Remove (e);
        }
        public void Remove (int id)
        {
            // The index advances only when nothing was removed, so adjacent matches are all
            // caught: for ids [5,5,7], removing 5 checks index 0 three times and leaves [7].
            for (int i=0; i<_playingList.Count; )
            {
                if (_playingList [i]._id == id)
                {
                    if (_playingList [i] == _playingTargeting)
                        _playingTargeting = null;
                    _playingList [i].OnDestroyed ();
                    _playingList.Remove (_playingList [i]);
                }
                else
                {
                    i++;
                }
            }
        }
        public void RemoveAll ()
        {
            // OnDestroyed does not touch _playingList, so the foreach sees an unchanged list; the
            // list is cleared only afterwards.
            foreach (var effect in _playingList)
            {
                effect.OnDestroyed ();
            }

            _playingTargeting = null;
            _playingList.Clear ();
        }
        #endregion
    }
}
