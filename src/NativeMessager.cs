/*
 * The view's side of the Flutter bridge: each call hands one JSON message (id where given, name
 * and data) to the Flutter app. PayloadMessager is the payload shape of a host message's seq.
 */
using Flutter;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class NativeMessager : SingletonMonoBehaviour<NativeMessager>
{
    public void SendDataToFlutter(int id, string name, string json)
    {
        FlutterApp.PostMessage(JsonConvert.SerializeObject(new { id = id, name = name, data = json }));
    }

    public void CallFlutter(ProtoMessager proto, object data)
    {
        SendMessageToFlutter(proto.ToString(), JsonConvert.SerializeObject(data));
    }

    public void SendMessageToFlutter(string name, string data)
    {
        FlutterApp.PostMessage(JsonConvert.SerializeObject(new { name = name, data = data }));
    }

    public class PayloadMessager
    {
        [JsonProperty("data")]
        public JToken payload;

        public T data<T>()
        {
            return payload.ToObject<T>();
        }
    }
}
