namespace ExcelData
{
    /// <summary>
    /// One sound cue per Id, played after Delay at Volume, with SoundID naming the sound.
    /// </summary>
    public class Data_EffectSound : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// Delay
        /// </summary>
        public float Delay;

        /// <summary>
        /// Volume
        /// </summary>
        public float Volume;

        /// <summary>
        /// SoundID
        /// </summary>
        public string SoundID;
    }
}
