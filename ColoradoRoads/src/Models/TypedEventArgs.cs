using System;

namespace ColoradoRoads.Models
{
    /// <summary>
    /// Event arguments that carry one typed value.
    /// </summary>
    public class TypedEventArgs<T> : EventArgs
    {
        public TypedEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }
}
