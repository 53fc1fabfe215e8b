/*
 * Declares packet shapes. A server packet has a header with no, cmd and succ plus an untyped body,
 * while a client packet's header lacks succ. The Error class holds an error's number, message,
 * arguments and type. Start loads the MapLib asset named "-MapLib" from Resources into a local,
 * which is null if no such asset exists.
 */
using UnityEngine;
using JsonFx.Json;
using sp_info = System.Collections.Generic.Dictionary<string, object>;
using SELSAVIO.Data;

public class Test : MonoBehaviour {

    private class Packet
    {
        public class Header
        {
            public int no;
            public int cmd;
            public int succ;
        }
        public class Body
        {
            public object PayLoad;
        }

        public class Error
        {
            // 错误码
            public int error_no;
            // 错误原因
            public string error_msg;
            // 错误参数
            public System.Collections.Generic.List<object> error_args;
            // 错误类型
            public int error_type;
        }

        public Header header;
        public object body;
    }

    private class ClientPacket {
        public class Header
        {
            public int no;
            public int cmd;
        }

        public Header header;
        public object body;
    }

	// Use this for initialization
	void Start () {
        MapLib maplib = Resources.Load<MapLib>("-MapLib");

	}
}
