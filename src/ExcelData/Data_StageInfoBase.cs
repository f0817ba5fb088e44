using System;

namespace ExcelData
{
    /// <summary>
    /// 스테이지의 공통 요소. 스테이지 타입에 따라서는 continues 숫자로 나열될 수 있으므로 실제 사용하는 클래스는 Ex 버전을 참고해야합니다.
    /// </summary>
    public class Data_StageInfoBase : DataBase
    {
        /// <summary>
        /// 테이블에 존재하지 않는 Id 입니다.
        /// 엑셀 기획에서 보이는 Level 개념은 정확하게는 스테이지 라인(행)을 의미합니다.
        /// 즉 스테이지 야밤 본진 스테이지 라는 개념은 존재하지 않습니다.
        /// 1~10까지의 스테이지 라인(행)으로 이뤄진 집합을 의미하여 실질적으로는 "스테이지 정보" 라는 개념만 존재합니다.
        /// 상세설명은 Id 컬럼에 설명되어있습니다.
        /// </summary>
        [PrimaryKey]
        public int IndunId;

        /// <summary>
        /// 테이블 Id 의 중복이 발생하여 신규로 정의되었습니다.
        /// 엑셀 기획에서 보이는 Level 개념은 정확하게는 스테이지 라인(행)을 의미합니다.
        /// 즉 스테이지 야밤 본진 스테이지 라는 개념은 존재하지 않습니다.
        /// </summary>
        [PrimaryKey]
        public int StageId;

        /// <summary>
        /// LimitTime
        /// </summary>
        public int LimitTime;

        /// <summary>
        /// LimitPlayCount
        /// </summary>
        public int LimitPlayCount;

        /// <summary>
        /// Summoner_ExpReward
        /// </summary>
        public int Summoner_ExpReward;

        /// <summary>
        /// AdvancedHammer_Percentage
        /// </summary>
        public int AdvancedHammer_Percentage;

        /// <summary>
        /// NormalHammer_Percentage
        /// </summary>
        public int NormalHammer_Percentage;

        /// <summary>
        /// Complete_ItemReward
        /// </summary>
        public int Complete_ItemReward;

        /// <summary>
        /// Man_CharacterRes
        /// </summary>
        public int Man_CharacterRes;

        /// <summary>
        /// Woman_CharacterRes
        /// </summary>
        public int Woman_CharacterRes;

        /// <summary>
        /// RareWoman_CharacterRes
        /// 희귀 구출 캐릭터, Dic-key:WaveCount, Dic-value:CharacterRes
        /// </summary>
        public string RareWoman_CharacterRes;

        /// <summary>
        /// BGData
        /// </summary>
        public string BGData;

        /// <summary>
        /// BGDataCamp
        /// </summary>
        public string BGDataCamp;

        /// <summary>
        /// BGM 사운드 ID
        /// </summary>
        public int BGM_SoundID;

        /// <summary>
        /// 마우스 휠로 조절할 수 있는 줌 아웃 값
        /// </summary>
        public int Map_Setting;

        /// <summary>
        /// 유닛 스탯 레벨 기준 계산값
        /// </summary>
        public int Standard_Level;

        /// <summary>
        /// 유닛 스탯 레벨 기준 계산값에서 변동 범위 값(1~10 같이 범위로 표현될 경우)
        /// </summary>
        public int Standard_LevelRange;

        /// <summary>
        /// 웨이브에 따라 몬스터 스탯 레벨이 증가하는 값
        /// </summary>
        public int ChangeLevel_Range;

        /// <summary>
        /// 노멀 모드의 스탯 레벨 증가 값
        /// </summary>
        public int NormalMode_AddLvByWave;

        /// <summary>
        /// MaxWave
        /// </summary>
        public int MaxWave;

        /// <summary>
        /// Wave_Index
        /// </summary>
        public string[] Wave_Index;

        /// <summary>
        /// Wave_Patten
        /// </summary>
        public string[] Wave_Patten;

        /// <summary>
        /// WaveCoin
        /// </summary>
        public string WaveCoin;

        /// <summary>
        /// WaveItem
        /// </summary>
        public string WaveItem;

        /// <summary>
        /// WaveRewardPer
        /// </summary>
        public string WaveRewardPer;

        /// <summary>
        /// 보상정보
        /// </summary>
        public int Bonus;

        /// <summary>
        /// 결과창 보상(코인, 망치 포함) ItemId;Count 구분 쌍
        /// </summary>
        public string UIRewardItems;

        /// <summary>
        /// UIRewardItemsGrade
        /// </summary>
        public string UIRewardItemsGrade;

        /// <summary>
        /// 추천전투력
        /// </summary>
        public int UIRecommendBattlePower;

        /// <summary>
        /// 나올 수 있는 몬스터 리스트
        /// </summary>
        public string UIMonsters;

        /// <summary>
        /// 웨이브 카운트를 보정 값 이하로 제한합니다.
        /// </summary>
        /// <param name="waveCount">일부 스테이지에서는 Param 내에서 웨이브 보정치가 들어가는 경우가 있습니다.</param>
        /// <returns></returns>
        public virtual int GetWaveCount(int waveCount, int revisionCount)
        {
            // Caps the wave so it is never above the limit. It has no lower bound, so a negative
            // waveCount would make the index below fail.
            waveCount = Math.Min(waveCount, revisionCount);
            return waveCount;
        }

        /// <summary>
        /// 웨이브 총 획득 코인
        /// </summary>
        /// <param name="waveCount"></param>
        /// <returns></returns>
        public int GetWaveCoin(int waveCount)
        {
            // Split never returns null and gives at least one element, even for an empty string,
            // so the guard below never trips.
            string[] split = WaveCoin.Split(',');

            if (split == null || split.Length == 0)
                return 0;

            // Uses the last listed value for every wave past the end; for example "10,20,30" with
            // wave 5 gives 30.
            waveCount = GetWaveCount(waveCount, split.Length - 1);
            // Convert.ToInt32 throws on text it cannot read, and an empty entry is one such case.
            int coin = Convert.ToInt32(split[waveCount]);
            return coin;
        }

        /// <summary>
        /// 웨이브 총 획득 아이템
        /// </summary>
        /// <param name="waveCount"></param>
        /// <returns></returns>
        public int GetWaveItem(int waveCount)
        {
            // The wave is capped twice: first by MaxWave, then by how many values are listed.
            waveCount = GetWaveCount(waveCount, this.MaxWave);
            string[] split = WaveItem.Split(',');

            if (split == null || split.Length == 0)
                return 0;

            waveCount = GetWaveCount(waveCount, split.Length - 1);
            int itemAmount = Convert.ToInt32(split[waveCount]);
            return itemAmount;
        }

        /// <summary>
        /// 웨이브 추가 획득 퍼센트
        /// </summary>
        /// <param name="waveCount"></param>
        /// <returns></returns>
        public int GetWaveRewardPer(int waveCount)
        {
            // Same lookup as GetWaveItem, but reading the WaveRewardPer column.
            waveCount = GetWaveCount(waveCount, this.MaxWave);
            string[] split = WaveRewardPer.Split(',');

            if (split == null || split.Length == 0)
                return 0;

            waveCount = GetWaveCount(waveCount, split.Length - 1);
            int percent = Convert.ToInt32(split[waveCount]);
            return percent;
        }
    }
}
