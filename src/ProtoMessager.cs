/*
 * Names of the messages the view sends to Flutter through NativeMessgeger.CallFlutter.
 */
public enum ProtoMessager
{
    SwitchActiveScene
}
