/*
 * Client for a leaderboard web service: each service method builds a URL (query string for GET,
 * form fields for POST), sends it through HttpResponse, and turns the reply into Hashtables.
 * HttpResponse picks CreatePostHttpResponse or CreateGetHttpResponse, reads the body as UTF-8 and
 * passes it to JsonParse, a string-splitting parser that strips quotes and reads flat key:value
 * pairs. The list-returning methods then split the "records" text into one Hashtable per record
 * with JsonParseRecord. Failures surface as null returns rather than exceptions, and requests
 * block the caller until they finish or reach the 12000 ms timeout.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using UnityEngine;

/// <summary>
/// 排行榜实现
/// </summary>
public class HighScoreService : MonoBehaviour
{
    /// <summary>
    /// 请求超时时间
    /// </summary>
    private static int timeout = 12000;
    /// <summary>
    /// 网络地址
    /// </summary>
    public static string URL = "http://leaderboard.example:80/";

    /// <summary>
    /// 用户登陆
    /// </summary>
    /// <param name="name">游戏ID</param>
    /// <param name="appId">应用ID</param>
    /// <param name="t"></param>
    /// <returns>result from service in Hashtable</returns>
    public static Hashtable UserLogin(string name, string appId, string t)
    {
        Hashtable parameters = new Hashtable();//每次请求用新的参数表
        string httpString = URL + "Social/userLogin";
        parameters.Add("name", name);
        parameters.Add("appId", appId);
        parameters.Add("t", t);
        // The parsed reply replaces the request table; it is null if sending or parsing failed,
        // and no ERROR check is made here.
        parameters = HttpResponse(httpString, "UserLogin", "Post", parameters);

        return parameters;
    }

    /// <summary>
    /// 获取用户的信息
    /// </summary>
    /// <param name="userId">用户ID</param>
    /// <returns>result from service in List<Hashtable></returns>
    public static List<Hashtable> GetUserInfo(string userId)
    {
        Hashtable parameters = new Hashtable();//每次请求用新的参数表
        List<Hashtable> records = new List<Hashtable>();
        string httpString = URL + "Social/userInfo?userId=" + userId;
        parameters = HttpResponse(httpString, "GetUserInfo", "Get", parameters);
        // Because JsonParse strips quotes, a JSON null in the ERROR field arrives as the text
        // "null"; any other value is treated as a server error.
        if (parameters == null || parameters["ERROR"].ToString() != "null")
        {
            return null;
        }
        // The single reply table is wrapped in a list to match the record-list shape of the
        // leaderboard methods.
        records.Add(parameters);

        return records;
    }

    /// <summary>
    /// 修改用户信息
    /// </summary>
    /// <param name="method">方法名(edit)</param>
    /// <param name="userId">用户ID</param>
    /// <param name="appId">应用ID</param>
    /// <param name="deviceId">设备ID</param>
    /// <param name="n">游戏昵称</param>
    /// <param name="i">期数</param>
    /// <param name="c">记录</param>
    /// <returns>result from service in Hashtable</returns>
    public static Hashtable UserInfo(string method, string userId, string appId, string deviceId, string n, string i, string c)
    {
        Hashtable parameters = new Hashtable();//每次请求用新的参数表
        string httpString = URL + "Social/userInfo";
        parameters.Add("method", method);
        parameters.Add("userId", userId);
        parameters.Add("appId", appId);
        parameters.Add("deviceId", deviceId);
        parameters.Add("n", n);
        parameters.Add("i", i);
        parameters.Add("c", c);
        parameters = HttpResponse(httpString, "UserInfo", "Post", parameters);
        if (parameters == null || parameters["ERROR"].ToString() != "null")
        {
            return null;
        }
        return parameters;
    }

    /// <summary>
    /// 分数保存
    /// </summary>
    /// <param name="userId">用户ID</param>
    /// <param name="scorename">记分类型</param>
    /// <param name="score">分数</param>
    /// <returns>result from service in Hashtable</returns>
    public static Hashtable ScoreSave(string userId, string scorename, string score)
    {
        Hashtable parameters = new Hashtable();//每次请求用新的参数表
        try
        {
            string httpString = URL + "LeaderBoard/score_save";
            parameters.Add("userId", userId);
            parameters.Add("scorename", scorename);
            parameters.Add("score", score);
            // Unlike the lookup methods, the parsed reply is returned without checking ERROR, so
            // callers receive the server's error fields as well as null on transport or parse
            // failure.
            parameters = HttpResponse(httpString, "ScoreSave", "Post", parameters);
        }
        catch (Exception e)
        {
            Debug.Log("Save Error: " + e.Message);
            return null;
        }

        return parameters;
    }

    /// <summary>
    /// 本日排行榜
    /// </summary>
    /// <param name="scorename">记分类型</param>
    /// <param name="from">开始数目</param>
    /// <param name="to">结束数目</param>
    /// <returns>result from service in List<Hashtable></returns>
    public static List<Hashtable> HighscoreDay(string scorename, string from, string to)
    {
        Hashtable parameters = new Hashtable();//每次请求用新的参数表
        List<Hashtable> records = new List<Hashtable>();
        // The arguments are concatenated into the query string as given, so they must already be
        // URL-safe.
        string httpString = URL + "LeaderBoard/highscore_day?scorename=" + scorename + "&from=" + from + "&to=" + to;
        parameters = HttpResponse(httpString, "HighscoreDay", "Get", parameters);
        if (parameters == null || parameters["ERROR"].ToString() != "null")
        {
            return null;
        }
        // records holds the text between the last brackets of the reply, already stripped of
        // quotes; it is split into one table per {...} block.
        records = JsonParseRecord(parameters["records"].ToString());

        return records;
    }

    /// <summary>
    /// 历史排行榜
    /// </summary>
    /// <param name="scorename">记分类型</param>
    /// <param name="from">开始数目</param>
    /// <param name="to">结束数目</param>
    /// <returns>result from service in List<Hashtable></returns>
    public static List<Hashtable> HighscoreAll(string scorename, string from, string to)
    {
        Hashtable parameters = new Hashtable();//每次请求用新的参数表
        List<Hashtable> records = new List<Hashtable>();
        // Same flow as HighscoreDay; only the endpoint path differs.
        string httpString = URL + "LeaderBoard/highscore_all?scorename=" + scorename + "&from=" + from + "&to=" + to;
        parameters = HttpResponse(httpString, "HighscoreAll", "Get", parameters);
        if (parameters == null || parameters["ERROR"].ToString() != "null")
        {
            return null;
        }
        records = JsonParseRecord(parameters["records"].ToString());

        return records;
    }

    /// <summary>
    /// 本日排行榜
    /// </summary>
    /// <param name="userId">用户ID</param>
    /// <param name="scorename">记分类型</param>
    /// <param name="number">倾听距离这个用户members<=number的其他，排名靠前的用户number个</param>
    /// <returns>result from service in List<Hashtable></returns>
    public static List<Hashtable> MyscoreDay(string userId, string scorename, string number)
    {
        Hashtable parameters = new Hashtable();//每次请求用新的参数表
        List<Hashtable> records = new List<Hashtable>();
        string httpString = URL + "LeaderBoard/myscore_day?userId=" + userId + "&scorename=" + scorename + "&number=" + number;
        parameters = HttpResponse(httpString, "MyscoreDay", "Get", parameters);
        if (parameters == null || parameters["ERROR"].ToString() != "null")
        {
            return null;
        }
        records = JsonParseRecord(parameters["records"].ToString());

        return records;
    }

    /// <summary>
    /// 历史排行榜
    /// </summary>
    /// <param name="userId">用户ID</param>
    /// <param name="scorename">记分类型</param>
    /// <param name="number">倾听距离这个用户members<=number的其他，排名靠前的用户number个</param>
    /// <returns>result from service in List<Hashtable></returns>
    public static List<Hashtable> MyscoreAll(string userId, string scorename, string number)
    {
        Hashtable parameters = new Hashtable();//每次请求用新的参数表
        List<Hashtable> records = new List<Hashtable>();
        try
        {
            string httpString = URL + "LeaderBoard/myscore_all?userId=" + userId + "&scorename=" + scorename + "&number=" + number;
            parameters = HttpResponse(httpString, "MyscoreAll", "Get", parameters);
            // There is no ERROR check here: a null reply or a missing records key makes this line
            // throw, and the catch below turns that into a null result.
            records = JsonParseRecord(parameters["records"].ToString());
        }
        catch (Exception e)
        {
            Debug.Log("MyscoreAll Error: " + e.Message);
            return null;
        }

        return records;
    }

    /// <summary>
    /// 获取本地IP
    /// </summary>
    /// <returns>The ip.</returns>
    public static string Whatismyip()
    {
        string url = "http://ipcheck.example/whatismyip";
        string ip = string.Empty;
        try
        {
            // Uses the shared 12000 ms timeout; the whole body is read before the trim below.
            HttpWebResponse response = CreateGetHttpResponse(url, timeout);
            ip = new StreamReader(response.GetResponseStream(), Encoding.Default).ReadToEnd();
            response.Close();

            // Keeps three characters starting four from the end, then trims; a 20-character body
            // yields indices 16 to 18. On any failure, including a body shorter than four
            // characters, the empty string is returned.
            ip = ip.Substring(ip.Length - 4, 3).Trim();

        }
        catch (Exception e)
        {
            Debug.Log("Whatismyip error: " + e.Message);
        }

        return ip;
    }

    #region

    /// <summary>
    /// 抽象的Http请求方法
    /// </summary>
    /// <param name="method">请求的方法</param>
    /// <param name="url">地址</param>
    /// <param name="type">GET or POST</param>
    /// <param name="parameters">方法所带参数</param>
    public static Hashtable HttpResponse(String url, String method, String type, Hashtable parameters)
    {
        String httpResult = null;
        try
        {
            HttpWebResponse response;
            // Only the exact string "Post" selects POST; any other type, including "post", sends a
            // GET without the parameters.
            if (type.Equals("Post"))
            {
                response = CreatePostHttpResponse(url, parameters, timeout);
            }
            else
            {
                response = CreateGetHttpResponse(url, timeout);
            }
            //将请求响应以StreamReader流的形式保存
            httpResult = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("utf-8")).ReadToEnd();
            response.Close();
        }
        catch (Exception e)
        {
            MonoBehaviour.print(method + " error: " + e.Message);

            // Transport failures, timeouts and non-success HTTP statuses all raise exceptions
            // here, so callers see them only as null.
            return null;
        }

        if (httpResult != null)
        {
            // JsonParse returns null on malformed text, so a reachable server with an unexpected
            // body also yields null.
            parameters = JsonParse(httpResult);
        }
        else
        {
            // If no body was read, the request table itself is returned unchanged.
            Console.WriteLine("httpResult == null");
        }

        return parameters;
    }

    /// <summary>
    /// 创建POST方式的HTTP响应
    /// </summary>
    /// <param name="parameters">发送HTTP请求时所带的参数</param>
    /// <param name="timeout">请求的超时时间</param>
    /// <param name="url">Url地址</param>
    /// <returns></returns>
    public static HttpWebResponse CreatePostHttpResponse(string url, Hashtable parameters, int? timeout)
    {
        if (string.IsNullOrEmpty(url))
        {
            throw new ArgumentNullException("url");
        }

        //通过HttpWebRequest请求这个地址
        HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
        request.Method = "POST";//以post方式请求
        request.ContentType = "application/x-www-form-urlencoded";
        //如果设置了timeout，就改变之前automatic tracking的时间
        if (timeout.HasValue)
        {
            // Left at the HttpWebRequest default when timeout is null.
            request.Timeout = timeout.Value;
        }
        //如果parameters不为空
        if (parameters != null && parameters.Count > 0)
        {
            StringBuilder buffer = new StringBuilder();
            int i = 0;
            // Builds key=value pairs joined by '&'; Hashtable enumeration order is unspecified, so
            // field order in the body may differ from the order they were added.
            foreach (string key in parameters.Keys)
            {
                // i counts written pairs so only the first one lacks a leading '&': name and appId
                // give "name=x&appId=y".
                if (i > 0)
                {
                    buffer.AppendFormat("&{0}={1}", key, parameters[key]);
                }
                else
                {
                    buffer.AppendFormat("{0}={1}", key, parameters[key]);
                }
                i++;
            }
            Encoding enc = Encoding.GetEncoding("utf-8");
            Console.WriteLine("url = " + url);
            Console.WriteLine("" + buffer.ToString());
            byte[] data = enc.GetBytes(buffer.ToString());
            // The body must be written before GetResponse; with no parameters nothing is written
            // and the POST goes out with an empty body.
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
        }

        return request.GetResponse() as HttpWebResponse;
    }

    /// <summary>
    /// 创建Get方式的HTTP请求
    /// </summary>
    /// <param name="url">请求的URL</param>
    /// <param name="timeout">请求的超时时间</param>
    /// <returns></returns>
    public static HttpWebResponse CreateGetHttpResponse(string url, int? timeout)
    {
        if (string.IsNullOrEmpty(url))
        {
            throw new ArgumentNullException("url");
        }
        HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
        request.Method = "GET";
        if (timeout.HasValue)
        {
            request.Timeout = timeout.Value;
        }
        // Query parameters must already be in the URL; GET requests here carry no body.
        return request.GetResponse() as HttpWebResponse;
    }

    /// <summary>
    /// 解析JSON
    /// </summary>
    /// <returns>result from service in Hashtable</returns>
    /// <param name="records">Records.</param>
    private static Hashtable JsonParse(string records)
    {
        Hashtable hash = Hashtable.Synchronized(new Hashtable());
        string tempString = null;
        try
        {
            // Removing every quote and backslash means values come back as bare text, so "5" and
            // 5, or null and "null", cannot be told apart.
            tempString = records.Replace("\"", string.Empty);
            tempString = tempString.Replace("\\", string.Empty);
            // Drops the first and last characters, taken as the outer braces: {ERROR:null,id:5}
            // becomes ERROR:null,id:5.
            tempString = tempString.Substring(1, tempString.Length - 2);
            // Any reply containing the text "records" anywhere takes this branch, not only one
            // with a records key.
            if (tempString.Contains("records"))
            {
                string[] strings = tempString.Split(',');
                // Only the first comma-separated pair is kept as a field, so for
                // ERROR:null,records:[...] the table gets ERROR="null"; other top-level fields are
                // dropped.
                string[] error = strings[0].Split(':');
                hash.Add(error[0], error[1]);

                // Takes the text between the last '[' and the last ']', so the record list must be
                // the final bracketed part of the reply.
                int startIndex = tempString.LastIndexOf("[");
                int endIndex = tempString.LastIndexOf("]");
                tempString = tempString.Substring(startIndex + 1, endIndex - startIndex - 1);
                hash.Add("records", tempString);
            }
            else
            {
                string[] strings = tempString.Split(',');
                foreach (string s in strings)
                {
                    // Each pair keeps only the text before the first and second colons, so a value
                    // containing ':' or ',' is cut short; a piece with no colon throws, and the
                    // catch returns null.
                    string[] pair = s.Split(':');
                    // A repeated key makes Hashtable.Add throw, which also ends in a null result.
                    hash.Add(pair[0], pair[1]);
                }
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("e = " + e);
            return null;
        }
        return hash;
    }

    /// <summary>
    /// 解析JSON
    /// </summary>
    /// <returns>result from service in List<Hashtable></returns>
    /// <param name="record">Records.</param>
    private static List<Hashtable> JsonParseRecord(string record)
    {
        List<Hashtable> records = new List<Hashtable>();
        // Splitting on both braces leaves empty strings and the "," between blocks, which are
        // skipped below: "{a:1,b:2},{a:3}" gives two tables, {a=1,b=2} and {a=3}.
        string[] strings = record.Split('{', '}');
        foreach (string recordText in strings)
        {
            if (recordText != null && !recordText.Equals(string.Empty) && !recordText.Equals(","))
            {
                Hashtable hash = Hashtable.Synchronized(new Hashtable());
                string[] ss = recordText.Split(',');
                foreach (string s in ss)
                {
                    string[] pair = s.Split(':');
                    // Unlike JsonParse, exceptions from a malformed pair or a duplicate key are
                    // not caught here and propagate to the caller.
                    hash.Add(pair[0], pair[1]);
                }
                records.Add(hash);
            }
        }

        return records;
    }
    #endregion
}
