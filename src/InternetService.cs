/*
 * Probes for network access with a blocking HTTP GET to a fixed address; the connection counts as
 * available when any text comes back. Any exception while getting the response yields an empty
 * string, which CheckInternetConnection reads as offline. GetResponse blocks until the request
 * ends, so calling this on the main thread stalls the frame.
 */
using UnityEngine;
using System.Net;
using System.IO;

public class InternetService {
    //Check if internet connection available and return true, in other case return false
    public static bool CheckInternetConnection(){
        string HtmlText = GetHtmlFromUri("http://google.com");
        if (HtmlText == string.Empty){
            return false;
        }
        return true;
    }

    static string GetHtmlFromUri(string resource){

        string html = string.Empty;
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
                try{
                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse()){
                    // Accepts status codes 200 through 298.
                    bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                    if (isSuccess){
                        using (StreamReader reader = new StreamReader(resp.GetResponseStream())){
                            //We will read data via the response stream
                            char[] cs = new char[40];
                            // Only the first 40 characters are read. All 40 array slots are
                            // appended, so any successful response gives a 40-character string,
                            // with unread slots left as null characters.
                            reader.Read(cs, 0, cs.Length);
                            foreach(char ch in cs){
                                html +=ch;
                            }
                        }
                    }

                    
                }
            }
            catch{
                return string.Empty;
            }

        return html;
    }
}
