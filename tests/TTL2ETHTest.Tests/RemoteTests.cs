/*
 * Checks the firmware-image parsing and the HTTP helpers against images built by Images.Make. The
 * first test compares the file-based header and payload split with the byte-array one, then shows
 * that one flipped payload bit fails the byte check. The second starts an HttpListener on a free
 * loopback port, answered from a background thread, and calls each RemoteFileAPI helper against
 * it: full download, bad checksum, a chunked reply with no length, status checks, text lines and
 * content length.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;

namespace TTL2ETHTest.Tests
{
    public class RemoteTests
    {
        [Fact]
        public void ImageCheckOnBytesMatchesTheFileCheck()
        {
            byte[] file = Images.Make(1, true, 800);
            string path = Ui.TempFile(".belmeza");
            File.WriteAllBytes(path, file);
            byte[] fileTop, fileData, top, data;
            Assert.True(GetBELMEZAFileData.GetBELMEZATop(path, out fileTop, out fileData));
            Assert.True(BELMEZAData.getFromBytes(file, out top, out data));
            Assert.Equal(fileTop, top);
            Assert.Equal(fileData, data);

            // Bit 7 of a payload byte changes, so the byte sum no longer matches the last byte and
            // getFromBytes refuses the image.
            file[700] ^= 0x80;
            Assert.False(BELMEZAData.getFromBytes(file, out top, out data));
        }

        [Fact]
        public void HttpCallsGiveWhatTheServerServes()
        {
            byte[] image = Images.Make(3, true, 2000);
            byte[] changed = (byte[])image.Clone();
            changed[1000] ^= 1;
            int port = Ui.FreePort();
            string url = "http://127.0.0.1:" + port + "/";
            HttpListener server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            // Answers one request per loop; once Stop is called, GetContext throws and the catch
            // ends the thread.
            new Thread(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext c;
                    try { c = server.GetContext(); } catch (Exception) { return; }
                    string name = c.Request.Url.AbsolutePath;
                    // Routes by path: two names serve the valid image, one serves the altered
                    // copy, one a three-line text; any other path gets 404.
                    byte[] body = name == "/fw.belmeza" || name == "/chunked.belmeza" ? image : name == "/bad.belmeza" ? changed
                                : name == "/list.txt" ? Encoding.ASCII.GetBytes("one\ntwo\nthree\n") : null;
                    if (body == null)
                        c.Response.StatusCode = 404;
                    else
                    {
                        if (name == "/chunked.belmeza")
                            c.Response.SendChunked = true; // no Content-Length
                        else
                            c.Response.ContentLength64 = body.Length;
                        // A HEAD request gets the status and length headers with no body.
                        if (c.Request.HttpMethod != "HEAD")
                            c.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();

            byte[] top, data, fileTop, fileData;
            Assert.True(BELMEZAData.getFromBytes(image, out fileTop, out fileData));
            // The downloaded split must equal the local split of the same bytes.
            Assert.True(RemoteFileAPI.GetBELMEZAData(url + "fw.belmeza", out top, out data));
            Assert.Equal(fileTop, top);
            Assert.Equal(fileData, data);
            Assert.False(RemoteFileAPI.GetBELMEZAData(url + "bad.belmeza", out top, out data));
            // a length the server doesn't give is a failed download
            Assert.False(RemoteFileAPI.GetBELMEZAData(url + "chunked.belmeza", out top, out data));

            // more checks than the connection limit: each one lets its connection go
            for (int i = 0; i < 3; i++)
                Assert.Equal("OK", RemoteFileAPI.GetWebStatusCode(url + "list.txt", 5000));
            // The 404 for an unknown path is reported as "ProtocolError" rather than thrown.
            Assert.Equal("ProtocolError", RemoteFileAPI.GetWebStatusCode(url + "missing", 5000));
            Assert.Equal(new[] { "one", "two", "three" }, RemoteFileAPI.getUrlFileToStringArray(url + "list.txt"));
            // The single-string form joins the lines with their line breaks removed.
            Assert.Equal("onetwothree", RemoteFileAPI.getUrlFileToString(url + "list.txt"));
            Assert.Equal((uint)image.Length, RemoteFileAPI.GetUrlFileContentLength(url + "fw.belmeza"));
            Assert.Equal(image, RemoteFileAPI.GetUrlFileToBytes(url + "fw.belmeza"));
            server.Stop();
        }
    }
}
