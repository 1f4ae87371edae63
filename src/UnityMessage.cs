/*
 * A message holding a name, a JSON object payload and a one-argument callback.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class UnityMessage
{
    public string name;
    public JObject data;
    public Action<object> callBack;
}
