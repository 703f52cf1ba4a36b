/*
 * Pairs a request carrying one counter string with a response that holds only a message string.
 */
namespace Assets.BacktorySample
{
    public class CounterRequest
    {
        public CounterRequest(string counter)
        {
            Counter = counter;
        }

        public string Counter { get; set; }
    }

    public class CounterResponse
    {
        public CounterResponse()
        {
        }

        public string message { get; set; }
    }
}
