// Stand-in for the maker's Org.Utils.JsonData: hands on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace Org.Utils
{
    public class JsonData<T>
    {
        private readonly T data;

        public JsonData(T data)
        {
            this.data = data;
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(data);
        }
    }
}
