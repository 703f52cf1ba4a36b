/*
 * Carries a single code value, set at construction and changeable afterwards.
 */
namespace Assets.BacktorySample
{
    public class GiftRequest
    {

        //Constructors
        public GiftRequest(string code)
        {
            Code = code;
        }

        //Properties
        public string Code { get; set; }

    }

}
