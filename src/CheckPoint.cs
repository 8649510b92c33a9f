/*
 * Builds a GET query URL from the public fields and caches it. Later calls with a different op
 * update only the trailing op parameter, and add accname if it was set after the first build.
 */
using System.Text;

class CheckPoint
{
    public string url;
    public string md5Key;
    public string op;
    public string deviceIMEI;
    public string accname;
    public string platformID;
    public string channelID;
    public string client;
    public string sign;
    
    public string getUrlStr(string param)
    {
        if(urlStr == null)
        {
            op = param;
            // The other fields are read only here, so changing url, deviceIMEI or sign after the
            // first call does not alter the cached string.
            StringBuilder buffer = new StringBuilder(string.Format("{0}?deviceIMEI={1}&platformID={2}&channelID={3}&client={4}&sign={5}", url, deviceIMEI, platformID, channelID, client, sign));
            if(!string.IsNullOrEmpty(accname))
            {
                buffer.Append("&accname=");
                buffer.Append(accname);
            }
            buffer.Append("&op=");
            buffer.Append(op);
            urlStr = buffer.ToString();
        }
        else if(op != param)
        {
            op = param;
            // The last '&' begins "&op=..." because op is always appended last. For example,
            // "...&op=login" becomes "...&op=pay", and a newly set accname is inserted just before
            // it.
            int index = urlStr.LastIndexOf('&');
            string endStr = urlStr.Substring(index);
            urlStr = urlStr.Replace(endStr, string.Format("&op={0}", op));
            if(!string.IsNullOrEmpty(accname) && urlStr.LastIndexOf("&accname=") == -1)
            {
                urlStr = urlStr.Insert(index, string.Format("&accname={0}", accname));
            }
        }

        return urlStr.ToString();
    }

    private string urlStr;
}
