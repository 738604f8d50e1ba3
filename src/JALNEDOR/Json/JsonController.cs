using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;

namespace JALNEDOR.Json
{
    /// <summary>
    /// Posts name/value pairs as a form to the server and parses the reply into T. The request
    /// starts when the controller is made; success or failure is called on the main thread.
    /// </summary>
    public class JsonController<T>
    {
        readonly Action<T> success;
        readonly Action failure;

        /// <param name="nameValuePairs">name, value, name, value, ...; values are sent as text</param>
        public JsonController(string url, Action<T> success, Action failure, object[] nameValuePairs)
        {
            this.success = success;
            this.failure = failure;
            var form = new WWWForm();
            for (int i = 0; i + 1 < nameValuePairs.Length; i += 2)
            {
                form.AddField(nameValuePairs[i].ToString(), Convert.ToString(nameValuePairs[i + 1], CultureInfo.InvariantCulture));
            }
            JsonRunner.Instance.StartCoroutine(Send(url, form));
        }

        IEnumerator Send(string url, WWWForm form)
        {
            using (UnityWebRequest request = UnityWebRequest.Post(url, form))
            {
                yield return request.SendWebRequest();
                T json = default(T);
                if (request.result == UnityWebRequest.Result.Success)
                {
                    json = Parse(request.downloadHandler.text);
                }
                else
                {
                    Debug.LogWarning("JsonController " + url + " : " + request.error);
                }

                if (json == null)
                {
                    if (failure != null)
                    {
                        failure();
                    }
                }
                else if (success != null)
                {
                    success(json);
                }
            }
        }

        T Parse(string text)
        {
            try
            {
                return JsonUtility.FromJson<T>(text);
            }
            catch (Exception e)
            {
                Debug.LogWarning("JsonController parse error : " + e.Message);
                return default(T);
            }
        }
    }
}
