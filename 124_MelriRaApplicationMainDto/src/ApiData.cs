/*
 * Generic envelope that pairs a payload of type T with an exception message held as a plain
 * string.
 */
using System;

namespace MelriRa.Application.Main.Dto
{
    public class ApiData<T>
    {
        public T Data { get; set; }
        public string Exception { get; set; }
    }
}
