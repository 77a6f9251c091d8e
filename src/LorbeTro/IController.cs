/*
 * Maps message names to command types. RegisterCommand takes a Type, so the controller creates the
 * command instances itself.
 */
using System;

namespace LorbeTro
{
    /// <summary>
    /// 指令控制器接口：消息名到指令的映射
    /// </summary>
    public interface IController
    {
        void RegisterCommand(string messageName, Type commandType);
        void ExecuteCommand(IMessage message);
        void RemoveCommand(string messageName);
        bool IsCommandExists(string messageName);
    }
}
