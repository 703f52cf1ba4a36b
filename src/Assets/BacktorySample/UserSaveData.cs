/*
 * Defines save and load request/response pairs: the save request carries an id and six string
 * payloads, the load request only an id, and the load response returns six payloads named like the
 * request's plus a message. Every value is a plain string, so no format is enforced here.
 */
namespace Assets.BacktorySample
{
    public class UserSaveDataReq
    {
        /// <summary>
        /// Argument order differs from property declaration order, because otherData comes before
        /// giftIndexList here, so callers must follow this signature.
        /// </summary>
        public UserSaveDataReq( string id, string mainData, string levelData, string coinData, string otherData, string giftIndexList, string achivFullList)
        {
            Id = id;
            MainData = mainData;
            LevelData = levelData;
            CoinData = coinData;
            OtherData = otherData;
            GiftIndexList = giftIndexList;
            AchivFullList = achivFullList;
        }

        public string Id { get; set; }

        public string MainData { get; set; }
        
        public string LevelData { get; set; }

        public string CoinData { get; set; }

        public string GiftIndexList { get; set; }
        
        public string OtherData { get; set; }

        public string AchivFullList { get; set; }




    }

    /// <summary>
    /// valid and message stay at false and null until assigned.
    /// </summary>
    public class UserSaveDataResp
    {
        public UserSaveDataResp()
        {
        }


        public string message { get; set; }
        public bool valid { get; set; }

    }

    public class UserLoadDataReq
    {
        public UserLoadDataReq(string id)
        {
            Id = id;
        }

        public string Id { get; set; }
    }

    /// <summary>
    /// Uses lowercase property names, unlike the PascalCase properties of the save request.
    /// </summary>
    public class UserLoadDataResp
    {
        public UserLoadDataResp()
        {
        }

        public string mainData { get; set; }
        public string levelData { get; set; }
        public string coinData { get; set; }
        public string otherData { get; set; }
        public string giftIndexList { get; set; }
        public string achivFullList { get; set; }
        public string message { get; set; }

    }
}
