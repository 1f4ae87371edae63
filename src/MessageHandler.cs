/*
 * Parses a host message with id, seq and name; getData reads a typed payload out of the seq JSON,
 * and send answers with the same id and name plus serialized data.
 */
using Newtonsoft.Json;

public class MessageHandler
{
    public int id;
    public string seq;
    public string name;

    public static MessageHandler Deserialize(string message)
    {
        return JsonConvert.DeserializeObject<MessageHandler>(message);
    }

    public T getData<T>()
    {
        return JsonConvert.DeserializeObject<NativeMessager.PayloadMessager>(seq).data<T>();
    }

    public void send(object data)
    {
        NativeMessager.Instance.SendDataToFlutter(id, name, JsonConvert.SerializeObject(data));
    }
}
