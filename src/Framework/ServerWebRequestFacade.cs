using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Turns the reply of a finished request into its response object. StartResponse reads the
    /// reply text as JSON and starts the response class's parser
    /// (Telrorex.Network.ServerResponseParseHelperExtension.ParseClass_&lt;Response&gt;, a coroutine);
    /// each GetResponse call runs it one step further (nested enumerators included) and gives the
    /// response once the parser has ended; EndResponse forgets the handle.
    /// A request that failed gets a response holding its exception; a reply that cannot be read
    /// gets a JSONFormatException; a reply with an error code and an error text gets a
    /// ServerWebResponseException carrying that text.
    /// </summary>
    public class ServerWebRequestFacade : MonoBehaviour
    {
        private const string PARSER_CLASS = "Telrorex.Network.ServerResponseParseHelperExtension";
        private const string PARSER_PREFIX = "ParseClass_";

        private class Entry
        {
            public ServerWebRequest request;
            public ServerWebResponse response;
            public Dictionary<string, object> reply;
            public Stack<IEnumerator> parser = new Stack<IEnumerator>();
            public bool done;
        }

        private static Dictionary<int, Entry> s_entries = new Dictionary<int, Entry>();
        private static int s_lastHandle = 0;
        private static Dictionary<Type, MethodInfo> s_parsers = new Dictionary<Type, MethodInfo>();

        public static int StartResponse(ServerWebRequest request)
        {
            Entry entry = new Entry();
            entry.request = request;
            entry.response = (ServerWebResponse)Activator.CreateInstance(request.responseType);
            entry.response.disableError = request.disableError;

            if (request.Exception != null) {
                entry.response.exception = request.Exception;
                Finish(entry);
            } else {
                entry.reply = MiniJSON.Json.Deserialize(request.stReturn) as Dictionary<string, object>;
                MethodInfo parser = FindParser(request.responseType);
                if (entry.reply == null) {
                    entry.response.exception = new JSONFormatException("The reply of " + request.m_RequestType + " is not a JSON object.", JSONFormatException.NOT_OBJECT);
                    Finish(entry);
                } else if (parser == null) {
                    entry.response.exception = new JSONFormatException("No parser " + PARSER_PREFIX + request.responseType.Name + " for the reply of " + request.m_RequestType + ".", JSONFormatException.NO_PARSER);
                    Finish(entry);
                } else {
                    entry.parser.Push((IEnumerator)parser.Invoke(null, new object[] { entry.reply, entry.response }));
                }
            }

            s_entries[++s_lastHandle] = entry;
            return s_lastHandle;
        }

        /// <summary>
        /// The response once its parser has ended, else null (the parser has run one more step).
        /// </summary>
        public static ServerWebResponse GetResponse(int handle)
        {
            Entry entry;
            if (!s_entries.TryGetValue(handle, out entry)) {
                return null;
            }
            if (!entry.done) {
                Step(entry);
            }
            return entry.done ? entry.response : null;
        }

        public static void EndResponse(int handle)
        {
            s_entries.Remove(handle);
        }

        private static void Step(Entry entry)
        {
            try {
                while (entry.parser.Count > 0) {
                    IEnumerator top = entry.parser.Peek();
                    if (!top.MoveNext()) {
                        entry.parser.Pop();
                        continue;
                    }
                    IEnumerator nested = top.Current as IEnumerator;
                    if (nested != null) {
                        entry.parser.Push(nested);
                        continue;
                    }
                    return;
                }
            } catch (Exception e) {
                entry.parser.Clear();
                entry.response.exception = new JSONFormatException("The reply of " + entry.request.m_RequestType + " does not fit " + entry.request.responseType.Name + ": " + e.Message, JSONFormatException.BAD_VALUE, e);
            }
            Finish(entry);
        }

        private static void Finish(Entry entry)
        {
            ServerWebResponse response = entry.response;
            if (response.exception == null && entry.reply != null) {
                if (!entry.reply.ContainsKey("res_code")) {
                    response.exception = new JSONFormatException("The reply of " + entry.request.m_RequestType + " has no res_code.", JSONFormatException.NO_RES_CODE);
                } else if (response.res_code != 0 && !String.IsNullOrEmpty(response.res_msg)) {
                    response.exception = new ServerWebResponseException(response.res_msg);
                }
            }
            entry.done = true;
            entry.request.response = response;
        }

        /// <summary>
        /// The two-argument ParseClass_&lt;Response&gt;(Dictionary&lt;string, object&gt;, Response) of the
        /// assembly that holds the response class.
        /// </summary>
        private static MethodInfo FindParser(Type responseType)
        {
            MethodInfo parser;
            if (!s_parsers.TryGetValue(responseType, out parser)) {
                Type parsers = responseType.Assembly.GetType(PARSER_CLASS);
                if (parsers != null) {
                    parser = parsers.GetMethod(PARSER_PREFIX + responseType.Name, BindingFlags.Public | BindingFlags.Static, null,
                        new Type[] { typeof(Dictionary<string, object>), responseType }, null);
                }
                if (parser != null && !typeof(IEnumerator).IsAssignableFrom(parser.ReturnType)) {
                    parser = null;
                }
                s_parsers[responseType] = parser;
            }
            return parser;
        }
    }
}
