/*
 * Builds a level as a vertical stack of terrain pieces cloned from the prototypes under
 * GameRoot/AllGroups. A caller sets the mode and level and then calls Spawn repeatedly. Each Spawn
 * picks a batch of prototypes, and Build places each clone one GroupHOffset step below the
 * previous one, relative to LevelStartPoint, then moves ControlLine to where an upward raycast
 * first hits a collider. In Mission mode, CurrentNums and TotalNums cap how many pieces the level
 * gets, and HasEnd reports when that cap is reached. Clear destroys the clones and resets the
 * stacking index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Util.Unity;

namespace ETModel
{
    [ObjectSystem]
    public class LevelBuilderAwakeSystem : AwakeSystem<LevelBuilder>
    {
        public override void Awake(LevelBuilder self)
        {
            self.Awake();
        }
    }

    [ObjectSystem]
    public class LevelBuilderDestroySystem : DestroySystem<LevelBuilder>
    {
        public override void Destroy(LevelBuilder self)
        {
            self.Destroy();
        }
    }

    public class LevelBuilder : Component
    {
        /// <summary>
        /// 当前关卡的所有group原型
        /// </summary>
        private List<GameObject> AllGroupProto = new List<GameObject>();

        /// <summary>
        /// 当前创建的所有的level,用于销毁
        /// </summary>
        private List<GameObject> AllGroups = new List<GameObject>();

        /// <summary>
        /// Every clone is parented to GameRoot, and the clone and control line positions are set in
        /// its local space.
        /// </summary>
        private Transform        GameRoot;
        private Transform        ControlLine;
        private Transform        LevelStartPoint;

        // 当前index，一直增加的
        private int              Index;
        /// <summary>
        /// Vertical spacing between stacked pieces: the piece at Index n sits at y = n * -2.79 from
        /// the start point, so the third piece (Index 2) is at -5.58.
        /// </summary>
        private float            GroupHOffset = -2.79f;

        // ------------------------------------------

        /// <summary>
        /// 总共有多少关
        /// </summary>
        private int              TotalLevel = 20;
        /// <summary>
        /// 每一关的基础组件数
        /// </summary>
        private int              BaseNums   = 3;
        /// <summary>
        /// Spawn limits piece counts by level only when Mode is Mission; any other mode gets
        /// unlimited random batches, and HasEnd stays false.
        /// </summary>
        private GameMode         Mode;

        // 当前关卡
        private int              SelectLevel;
        // 当前关卡已经创建的数目
        private int              CurrentNums;
        // 当前关卡总共需要创建的数目
        private int              TotalNums;

        /// <summary>
        /// This is a world-space position, while Build sets the line's local position; callers
        /// compare it with the player's world position.
        /// </summary>
        public Vector3 ControlLinePos
        {
            get { return this.ControlLine.position; }
        }

        public void Awake()
        {
            this.GameRoot        = GameObject.Find("GameRoot").transform;

            // 找到所有预制体组，后续创建使用
            this.AllGroupProto.Clear();
            // Whatever nodes TraverseTransform visits under AllGroups become prototypes. Spawn
            // only draws from this list, so it is fixed after Awake.
            var allGroups        = this.GameRoot.Find("AllGroups").transform;
            allGroups.TraverseTransform((node) => {
                this.AllGroupProto.Add(node.gameObject);
            });

            this.ControlLine     = this.GameRoot.Find("ControlLine").transform;
            this.LevelStartPoint = this.GameRoot.Find("LevelStartPoint").transform;
        }

        public void Destroy()
        {
            
        }

        public void SetMode(GameMode mode)
        {
            Log.Debug(mode.ToString());
            this.Mode = mode;
        }

        public void SetLevel(int level)
        {
            // Levels arrive 1-based and are stored 0-based. The quota grows by two per level and
            // wraps every TotalLevel levels: level 1 gives 0 % 20 * 2 + 3 = 3 pieces, level 5
            // gives 4 * 2 + 3 = 11, and level 21 wraps back to 3. Resetting CurrentNums starts the
            // count for the new level.
            this.SelectLevel  = level - 1;
            this.TotalNums   = this.SelectLevel % this.TotalLevel * 2 + this.BaseNums;
            this.CurrentNums = 0;

            Log.Debug(string.Format("SelectLevel: {0}, CurrentNums: {1}, TotalNums: {2}", this.SelectLevel, this.CurrentNums, this.TotalNums));
        }

        /// <summary>
        /// Places one clone of target and then re-aims the control line; a null target throws
        /// ArgumentOutOfRangeException instead of being skipped.
        /// </summary>
        private void Build(GameObject target)
        {
            if (target != null)
            {
                // The line is hidden while the clone is placed and shown again only after it has
                // moved, so it does not appear at its old height mid-update.
                this.ControlLine.gameObject.Deactive();

                // 拼接地形
                GameObject go = GameObject.Instantiate(target, this.GameRoot);

                go.Active();
                // Index selects the slot and is incremented only after placement, so the first
                // clone after Clear lands exactly at LevelStartPoint.
                go.transform.localPosition  = new Vector3(0, this.Index * this.GroupHOffset, 0) + this.LevelStartPoint.localPosition;

                // 追加到List列表，后续用于销毁
                this.AllGroups.Add(go);

                this.Index ++;

                // ------------------------------------------

                // 触发线控制
                var hitInfo                 = Physics2D.Raycast(new Vector2(0, -32768f), Vector2.up);
                // The ray starts far below and points up along x = 0, so the hit point is the
                // first collider met from below. Converting it into GameRoot space lets its y be
                // combined with LevelStartPoint's local position.
                var point                   = this.GameRoot.transform.InverseTransformPoint(hitInfo.point);

                this.ControlLine.localPosition = new Vector3(0, point.y, 0) + this.LevelStartPoint.localPosition;

                this.ControlLine.gameObject.Active();
            }
            else { throw new ArgumentOutOfRangeException(); }
        }

        /// <summary>
        /// Chooses the whole batch first and builds it afterwards, so CurrentNums changes once per
        /// call; with no prototypes the call does nothing.
        /// </summary>
        public void Spawn()
        {
            if (this.AllGroupProto != null && this.AllGroupProto.Count > 0)
            {
                // 先克隆选择几个出来
                var spawns = new List<GameObject>();

                if (this.Mode == GameMode.Mission)
                {
                    // The bound check uses the 0-based SelectLevel; a level beyond it throws
                    // ArgumentOutOfRangeException.
                    if (this.SelectLevel <= this.TotalLevel)
                    {
                        // A batch holds at most BaseNums pieces and never more than the level
                        // still needs: with TotalNums 11 and CurrentNums 9, num = min(2, 3) = 2.
                        // Once CurrentNums reaches TotalNums, num is 0 and nothing is built.
                        var num    = Mathf.Min(this.TotalNums - this.CurrentNums, this.BaseNums);

                        if (num > 0)
                        {
                            for (int i = 0; i < num; i++)
                            {
                                GameObject t       = null;

                                // Random.Range with ints excludes the upper bound, so any
                                // prototype can be chosen here.
                                int        index     = UnityEngine.Random.Range(0, this.AllGroupProto.Count);

                                // The first levels, up to the number of prototypes, repeat that
                                // level's own prototype for each piece. Later levels pick
                                // randomly.
                                if (this.SelectLevel < this.AllGroupProto.Count)
                                {
                                    t              = this.AllGroupProto[this.SelectLevel % this.AllGroupProto.Count];
                                }
                                else
                                {
                                    t              = this.AllGroupProto[index];
                                }

                                spawns.Add(t);
                            }
                        }

                        Log.Debug(string.Format("CurrentNums: {0}, TotalNums: {1}, num: {2}", this.CurrentNums, this.TotalNums, num));
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                }
                else
                {
                    // Outside Mission mode, each call adds BaseNums random pieces with no level
                    // cap.
                    for (int i = 0; i < this.BaseNums; i++)
                    {
                        // 随机产生序列
                        int        index = UnityEngine.Random.Range(0, this.AllGroupProto.Count);

                        spawns.Add(this.AllGroupProto[index]);
                    }
                }

                // 产生后在构造展示
                if (spawns.Count > 0)
                {
                    for (int i = 0; i < spawns.Count; i++)
                    {
                        this.Build(spawns[i]);
                    }

                    // CurrentNums counts the pieces actually built.
                    this.CurrentNums += spawns.Count;
                }
            }
        }

        /// <summary>
        /// 清空当前关卡
        /// </summary>
        public void Clear()
        {
            // Destroys each clone built since the last Clear; prototypes are not in AllGroups and
            // are left untouched.
            this.AllGroups.ForEach(group => {
                
                GameObjectHelper.Destroy(group);
                
            });
            this.AllGroups.Clear();
            // Resetting Index makes the next Build start again at LevelStartPoint; CurrentNums is
            // left for SetLevel to reset.
            this.Index   = 0;
        }

        /// <summary>
        /// True only in Mission mode, once CurrentNums has reached or passed TotalNums.
        /// </summary>
        public bool HasEnd()
        {
            return this.Mode == GameMode.Mission && !(this.CurrentNums < this.TotalNums);
        }
    }
}
