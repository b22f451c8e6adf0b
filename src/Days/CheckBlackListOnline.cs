/*
 * Queries a remote service about a key with a GET request and reports whether the request got a
 * response.
 */
using System;
using System.Net;


namespace Cute_Timer.Days
{
    public class CheckBlackListOnline
    {
        public static bool Check(string _key)
        {
            string url = @"http://timer-service.example/CuteTimer/CheckString.php?sha256=" + _key + "&table=disable_key"; 
            HttpWebResponse HttpResWeb = null;
            HttpWebRequest HttpReq = (HttpWebRequest)WebRequest.Create(url);
            // The timeout is in milliseconds; a slow service, a network failure or an HTTP error
            // status makes GetResponse throw, so Check returns false.
            HttpReq.Timeout = 1200;

            HttpReq.Method = "GET";
            bool result = false;
            try
            {
                HttpResWeb = (HttpWebResponse)HttpReq.GetResponse();
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            finally
            {
                if (HttpResWeb != null)
                {
                    HttpResWeb.Close(); 
                }
            }
            return result;
        }
    }

}
