/*
 * Holds a message string plus five integer values, all public settable properties defaulting to
 * null or zero.
 */
namespace Assets.BacktorySample
{
    public class GiftResponse
    {
        public GiftResponse()
        {
        }


        public string message { get; set; }
        public int coin { get; set; }
        public int rhelp { get; set; }
        public int fhelp { get; set; }
        public int giftIndex { get; set; }
        public int giftCount { get; set; }
    }
}
