/*
 * Work returns an IEnumerator, so it can be handed to StartCoroutine.
 */
using System.Collections;

namespace LorbeTro
{
    /// <summary>
    /// 可作为协程在主线程上执行的工作
    /// </summary>
    public interface ICoroutine
    {
        IEnumerator Work();
    }
}
