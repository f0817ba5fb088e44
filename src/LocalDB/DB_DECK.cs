/*
 * Persisted deck records, saved under the ID DB_DECK and held in dataList by deck ID. Each deck
 * keeps four hero slots, its current dungeon, stage and wave, and a per-dungeon list of the last
 * stage played, which SetPlayInfo fills through FindIndunPlayInfo.
 */
using System.Collections.Generic;
using ExcelData;

namespace LocalDB
{
    [LocalSaveIDAttribute("DB_DECK")]
    public class DB_DECK
    {
        public class DATASET // 플레이어 소유
        {
            public int id; //deckid
            public int indunID;
            public int stageID;
            public int wave;
            public int[] heros = new int[4];
            public List<IndunPlayInfo> indunList = new List<IndunPlayInfo>();
            public class IndunPlayInfo
            {
                public int indunID;
                public int stageID;
            }
            /// <summary>
            /// Returns the first slot holding heroID, or -1 when none does; since empty slots hold
            /// 0, asking for 0 finds the first empty slot.
            /// </summary>
            public int HeroSlotID(int heroID)
            {
                //덱은 정해지는거라 중복 지점할 필요 없음
                for (int index = 0; index < heros.Length; index++)
                {
                    if (heros[index] == heroID)
                    {
                        return index;
                    }
                }

                return -1;
            }

            /// <summary>
            /// Updates the existing entry for indun or appends a new one, so each dungeon appears
            /// once in indunList as long as entries are only added here.
            /// </summary>
            public void SetPlayInfo(int indun, int stage)
            {
                IndunPlayInfo indunInfo = FindIndunPlayInfo(indun);
                if (indunInfo == null)
                {
                    indunInfo = new IndunPlayInfo();
                    indunList.Add(indunInfo);
                }
                indunInfo.indunID = indun;
                indunInfo.stageID = stage;

            }
            public IndunPlayInfo FindIndunPlayInfo(int id)
            {
                IndunPlayInfo result = indunList.Find(i => i.indunID == id);
                return result;
            }


            
        }

        public Dictionary<int, DATASET> dataList = new Dictionary<int, DATASET>();
        


    }



}
