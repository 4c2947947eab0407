/*
 * Base class for change notification: Set stores a value and raises PropertyChanged only when
 * EqualityComparer<T>.Default finds it different, taking the property name from the caller.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace WelbeVel.Frameworks
{
    /// <summary>
    /// 属性变更通知基类。
    /// </summary>
    public abstract class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 值有变化时写入并通知，返回是否有变化。
        /// </summary>
        protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            // The field is written before the event fires, so handlers reading the property see
            // the new value.
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
