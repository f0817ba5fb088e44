/*
 * Persisted account record, saved under the ID DB_ACCOUNT, whose single dataset holds one UUID
 * string.
 */
namespace LocalDB
{
    [LocalSaveIDAttribute("DB_ACCOUNT")]
    public class DB_ACCOUNT
    {
        public class DATASET // 플레이어 소유
        {            
            public string UUID;
        }
        public DATASET data = new DATASET();
    }



}
