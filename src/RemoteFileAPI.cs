/*
 * Static helpers for plain HTTP access, each request setting Proxy to null so the system proxy is
 * bypassed. The text helpers read the body line by line in the system default encoding. The byte
 * download first asks for the size with a HEAD request, then fills a buffer of that size from a
 * GET. GetBELMEZAData hands those bytes to BELMEZAData for parsing. Most helpers report failures
 * in a message box and return null or 0 rather than throwing.
 */
using System;
using System.Collections;
using System.Text;
using System.Net;
using System.IO;
using System.Windows.Forms;

namespace TTL2ETHTest
{
    public class RemoteFileAPI
{

       /// <summary>
       /// Returns the HttpStatusCode name of the response, such as "OK", or, when the request
       /// throws a WebException, its WebExceptionStatus name, such as "Timeout"; timeout is in
       /// milliseconds and other exception types are not caught.
       /// </summary>
       public static string GetWebStatusCode(string url,int timeout)
        {
            try
            {
                //创建WebRequest对象,同时Cast成为HttpWebRequest，这样可以设置他的Timeout属性。
                HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(url);
                myReq.Proxy = null;
                //获得他的响应并Cast成为HttpWebResponse。
                myReq.Timeout = timeout;
                HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
                //关闭响应，释放连接
                HttpWResp.Close();
                return HttpWResp.StatusCode.ToString();
            }
            catch (WebException wEx)
            {
                if (wEx.Response != null)
                {
                    // Closing the error response releases its connection before the status name is
                    // returned.
                    wEx.Response.Close();
                }
                return (wEx.Status.ToString());
            }

        }


        /// <summary>
        /// Each body line becomes one element without its line terminator; an empty body gives an
        /// empty array, and any failure shows the message and yields null, so callers must check
        /// for null.
        /// </summary>
        public static string[] getUrlFileToStringArray(string strURL)
        {
            try
            {
                //创建WebRequest对象 
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(strURL);
                webRequest.Proxy = null;           
                //创建一个HTTPWebResponse 
                HttpWebResponse reponse = (HttpWebResponse)webRequest.GetResponse();
                //从响应中获取流 
                Stream stream = reponse.GetResponseStream();
                //对接获取到的流
                StreamReader streram = new StreamReader(stream, Encoding.Default);
                string lineStr = null;
                ArrayList lines = new ArrayList();
                while (!((lineStr = streram.ReadLine()) == null))
                {
                    lines.Add(lineStr);
                }
                reponse.Close();
                return (string[])lines.ToArray(typeof(string));
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message,"错误");
                return null;
            }

        }

        public static string getUrlFileToString(string strURL)
        {
            try
            {
                //创建WebRequest对象 
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(strURL);
                webRequest.Proxy = null;
                //创建一个HTTPWebResponse 
                HttpWebResponse reponse = (HttpWebResponse)webRequest.GetResponse();
                //从响应中获取流 
                Stream stream = reponse.GetResponseStream();
                //对接获取到的流
                StreamReader streram = new StreamReader(stream, Encoding.Default);
                string lineStr = null;
                string ret = "";
                while (!((lineStr = streram.ReadLine()) == null))
                {
                    // Lines are joined with no separator, so a body "ab\r\ncd" comes back as
                    // "abcd".
                    ret = ret + lineStr;
                }    
                reponse.Close();

                return ret;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message,"错误");
                return null;
            }

        }

        /// <summary>
        /// Uses a HEAD request so only headers are fetched; the result is 0 both when the server
        /// sends no length and when the request fails, and callers cannot tell these apart.
        /// </summary>
        public static uint GetUrlFileContentLength(string url)
        {
            uint length = 0;

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "HEAD";
                request.Proxy = null;
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    //服务器没有给出长度(-1)时按0返回
                    length = (uint)Math.Max(response.ContentLength, 0);
                    Console.Write("Content Length:" + length.ToString() + "\n");
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "错误");
            }

            return length;
        }

        /// <summary>
        /// Needs two requests, HEAD for the size and then GET for the bytes; a size of 0 from the
        /// first means nothing is downloaded.
        /// </summary>
        public static byte[] GetUrlFileToBytes(string Url)
        {
           UInt32 length = GetUrlFileContentLength(Url);
           //长度未知或HEAD请求失败：下载失败
           if (length == 0)
           {
               return null;
           }

           // The buffer is sized from the HEAD answer, so at most that many bytes are taken from
           // the GET body even if it is longer.
           byte[] bRead = new byte[length];

            // 创建一个发送字符串到服务器的HttpWebRequest对象。
            HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(Url);
            myHttpWebRequest.Proxy = null;
          // 发送请求到服务器并获取HttpWebResponse对象。
          HttpWebResponse myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
          // 创建流对象。
          Stream streamResponse = myHttpWebResponse.GetResponseStream();
          try
          {
              int chunkSize = 128;

              int needRead = (int)length;

              int offset = 0;
              Boolean finish = false;
              // Each Read asks for at most 128 bytes, so a 300-byte file is requested as 128, 128
              // and 44; a Read returning 0 means the stream ended early, and the unfilled tail of
              // bRead stays zero.
              while (needRead > 0 && !finish)
              {
                    if (!finish)
                    {
                        int num = streamResponse.Read(bRead, offset, Math.Min(chunkSize, needRead));
                        offset += num;
                        if (num == 0)
                        {
                            finish = true;
                        }
                        needRead -= num;
                    }

                    needRead = (needRead < 0) ? 0 : needRead;

              }

            // Unlike the other helpers, errors from the GET request reach the caller; the finally
            // only closes the response.
            return bRead;
          }
          finally
          {
            myHttpWebResponse.Close();
          }
        }

        public static bool GetBELMEZAData(string url, out byte[] top, out byte[] data)
        {
            top = null;
            data = null;

            byte[] content = RemoteFileAPI.GetUrlFileToBytes(url);

            if(content != null)
            {
                // getFromBytes assigns both outputs; when the download gives null they stay null
                // and the result is false.
                return BELMEZAData.getFromBytes(content, out top, out data);
            }

            return false;
        }
    }
}
