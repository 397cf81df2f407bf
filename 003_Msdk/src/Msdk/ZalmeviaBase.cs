/*
 * Shared base for the SDK data classes, giving them LitJson parsing and JSON output of their
 * public fields.
 */
namespace Msdk
{
    using LitJson;
    using System;
    using UnityEngine;

    public class ZalmeviaBase
    {

        /// <summary>
        /// Returns null for null or empty input. It also returns null, after logging the message
        /// and stack trace, when LitJson cannot map the JSON to T.
        /// </summary>
        public static T ParseJson<T>(string json) where T: class
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
          
            try
            {
              
                return JsonMapper.ToObject<T>(json);
            }
            catch (Exception exception)
            {
                Debug.Log("errro:" + (exception.Message + "\n" + exception.StackTrace));
            }
            return default(T);
        }

        public override string ToString()
        {
           
            return JsonMapper.ToJson(this);
        }
    }
}
