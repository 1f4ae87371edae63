/*
 * Names of the messages the view sends to Flutter through NativeMessager.CallFlutter.
 */
public enum ProtoMessager
{
    SwitchActiveScene
}
