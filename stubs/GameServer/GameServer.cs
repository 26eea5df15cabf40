// Stand-in for the game's server: an HTTP listener on this machine that takes the game's requests
// (base64 of AES-256-CBC with a zero IV, POSTed to /{code}), records each decrypted request and answers
// with the reply that its caller sets for the code, encrypted the same way. It holds no game rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public class GameServer : IDisposable
{
    public readonly List<KeyValuePair<int, string>> Requests = new List<KeyValuePair<int, string>>();
    public readonly Dictionary<int, string> Replies = new Dictionary<int, string>();

    private readonly HttpListener listener = new HttpListener();
    private readonly byte[] key;

    public GameServer(string aesKey, params int[] ports)
    {
        key = Encoding.UTF8.GetBytes(aesKey);
        foreach (int port in ports)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            try
            {
                Answer(context);
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is IOException)
            {
                // The game gave up on the request, or the listener closed while answering.
            }
        }
    }

    private void Answer(HttpListenerContext context)
    {
        int code = int.Parse(context.Request.Url.AbsolutePath.Trim('/'));
        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
        bool pkcs7;
        string request = Decrypt(body, out pkcs7);
        string reply;
        lock (Requests)
        {
            Requests.Add(new KeyValuePair<int, string>(code, request));
            if (!Replies.TryGetValue(code, out reply))
            {
                reply = null;
            }
        }
        if (reply == null)
        {
            context.Response.StatusCode = 404;
        }
        else
        {
            byte[] answer = Encoding.UTF8.GetBytes(Encrypt(reply, pkcs7));
            context.Response.OutputStream.Write(answer, 0, answer.Length);
        }
        context.Response.Close();
    }

    public List<string> RequestsFor(int code)
    {
        List<string> found = new List<string>();
        lock (Requests)
        {
            foreach (KeyValuePair<int, string> request in Requests)
            {
                if (request.Key == code)
                {
                    found.Add(request.Value);
                }
            }
        }
        return found;
    }

    // The client pads with PKCS7 or with zeros; the reply is padded the way the request was.
    private string Decrypt(string body, out bool pkcs7)
    {
        byte[] plain;
        using (Aes aes = NewAes())
        {
            plain = aes.DecryptCbc(Convert.FromBase64String(body), new byte[16], PaddingMode.None);
        }
        int pad = plain.Length > 0 ? plain[plain.Length - 1] : 0;
        pkcs7 = pad > 0 && pad <= 16;
        for (int i = plain.Length - pad; pkcs7 && i < plain.Length; i++)
        {
            pkcs7 = plain[i] == pad;
        }
        int length = pkcs7 ? plain.Length - pad : plain.Length;
        while (!pkcs7 && length > 0 && plain[length - 1] == 0)
        {
            length--;
        }
        return Encoding.UTF8.GetString(plain, 0, length);
    }

    // Zero padding is replaced by trailing spaces, which a JSON reader skips.
    private string Encrypt(string reply, bool pkcs7)
    {
        byte[] plain = Encoding.UTF8.GetBytes(reply);
        if (!pkcs7 && plain.Length % 16 != 0)
        {
            plain = Encoding.UTF8.GetBytes(reply + new string(' ', 16 - plain.Length % 16));
        }
        using (Aes aes = NewAes())
        {
            return Convert.ToBase64String(aes.EncryptCbc(plain, new byte[16], pkcs7 ? PaddingMode.PKCS7 : PaddingMode.None));
        }
    }

    private Aes NewAes()
    {
        Aes aes = Aes.Create();
        aes.Key = key;
        return aes;
    }

    public void Dispose()
    {
        listener.Close();
    }
}
