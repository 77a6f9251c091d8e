/*
 * Carries a notification through the command system: a Name used to pick the command, an optional
 * Type string and an arbitrary Body object. Name is fixed at construction, while Type and Body can
 * be changed afterwards. The shorter constructors and the Create factories all end in the
 * three-argument constructor, which leaves the omitted fields null.
 */
using System;
using UnityEngine;

namespace LorbeTro
{
    /// <summary>
    /// 通知接收物
    /// </summary>
    public class Message : IMessage
    {
        public Message(string name) 
        	: this(name, null, null)
        {
        }

        public Message(string name, object body)
            : this(name, null, body)
        {
        }

        public Message(string name, string type, object body)
        {
            m_name = name;
            m_type = type;
            m_body = body;
        }

        // run while release the object
        ~Message()
        {
        }


        public static Message Create(string name)
        {
            return new Message(name);
        }

        public static Message Create(string name, object body)
        {
            return new Message(name, body);
        }

        public static Message Create(string name, string type, object body)
        {
            return new Message(name, type, body);
        }

        /// <summary>
        /// Controller.ExecuteCommand uses this value as the dictionary key, so it must match the
        /// name a command was registered under.
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        public string Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public object Body
        {
            get { return m_body; }
            set { m_body = value; }
        }
        public override string ToString()
        {
            return null;
        }

        private string m_name;
        private string m_type;
        private object m_body;
    }
}
