/*
 * Maps message names to command objects and runs the matching command when a message arrives. A
 * derived class must call Initialize before any other member, because the dictionary only exists
 * after it. RegisterCommand then creates and initializes command instances, ExecuteCommand looks
 * one up by the message's Name and runs it, and RemoveCommand or Cleanup destroys them. Every
 * access to the dictionary is guarded by m_locked, a static lock object that all Controller
 * instances share.
 */
using System;
using System.Collections.Generic;

namespace LorbeTro
{
    ///<summary>
    /// 指令处理句柄容器/控制器基类
    ///</summary>
    public abstract class Controller : IController
    {
        protected Controller()
        {
        }

        // run while release the object
        ~Controller()
        {
        }

        /// <summary>
        /// 初始化接口
        /// </summary>
        /// <returns>false初始化失败</returns>
        protected virtual bool Initialize()
        {
            // Only create the dictionary, no need to refill
            m_commandMapping = new Dictionary<string, ICommand>();
            return true;
        }

        // Cleanup any reference
        protected virtual void Cleanup()
        {
            // After Cleanup the dictionary is null, so Initialize must run again before this
            // controller is used for anything else.
            lock (m_locked)
            {
                // Each command is destroyed as RemoveCommand does, then the items are cleared
                foreach (ICommand command in m_commandMapping.Values)
                    command.Destroy();
                m_commandMapping.Clear();
                m_commandMapping = null;
            }
        }

        /// <summary>
        /// 注册指令命令
        /// </summary>
        /// <param name="messageName">指令名称</param>
        /// <param name="commandType">指令的模块类型</param>
        public virtual void RegisterCommand(string messageName, Type commandType)
        {
            lock (m_locked)
            {
                // 注册指令时，应保证该指令尚未被绑定过
                Debugger.Assert(!m_commandMapping.ContainsKey(messageName),
                    "目标消息{0}已被注册到指令容器中，不能重复绑定相同的消息处理逻辑！", messageName);

                // Activator.CreateInstance needs a parameterless constructor on commandType; a
                // created object that does not implement ICommand is dropped without any log entry
                // and nothing is registered.
                Object cmdInstance = Activator.CreateInstance(commandType);
                if (cmdInstance is ICommand)
                {
                    ICommand commandInstance = cmdInstance as ICommand;
                    if (commandInstance.Initialize())
                    {
                        // Only a command whose Initialize returned true is stored, so every
                        // command in the mapping is already initialized.
                        m_commandMapping[messageName] = commandInstance;
                    }
                    else
                    {
                        Debugger.LogError("目标消息{0}初始化过程发生异常，创建该指令实例对象失败！", messageName);
                    }
                }

            }
        }

        /// <summary>
        /// 执行匹配的指令
        /// </summary>
        /// <param name="message">指令消息</param>
        public virtual void ExecuteCommand(IMessage message)
        {
            ICommand command = null;

            // The lookup happens under the lock, but Execute runs after the lock is released, so a
            // long command does not block other threads that register, remove or look up commands.
            // A name with no registered command is silently ignored.
            lock (m_locked)
            {
                if (m_commandMapping.ContainsKey(message.Name))
                {
                    command = m_commandMapping[message.Name];
                }
            }

            if (null != command)
            {
                command.Execute(message);
            }
        }

        /// <summary>
        /// 移除对应的指令
        /// </summary>
        /// <param name="messageName">指令名称</param>
        public virtual void RemoveCommand(string messageName)
        {

            ICommand command;
            lock (m_locked)
            {
                // 先判定指定的消息通知是否已被注册过
                if (m_commandMapping.ContainsKey(messageName))
                {
                    // Destroy命令对象
                    command = m_commandMapping[messageName];
                    // Destroy runs while the lock is held and before the entry is removed; a name
                    // that was never registered leaves everything unchanged.
                    command.Destroy();

                    // 删除映射字典中相关内容
                    m_commandMapping.Remove(messageName);
                }
            }
        }

        /// <summary>
        /// 判定指定名称的事件是否已绑定匹配的指令对象
        /// </summary>
        /// <param name="messageName">指令名称</param>
        /// <returns>false尚未绑定/true已绑定</returns>
        public virtual bool IsCommandExists(string messageName)
        {
            lock (m_locked)
            {
                return m_commandMapping.ContainsKey(messageName);
            }
        }

        // 指令映射字典
        protected static readonly object m_locked = new object();
        /// <summary>
        /// Keyed by message name, so it holds at most one command per name.
        /// </summary>
        private IDictionary<string, ICommand> m_commandMapping = null;
    }
}
