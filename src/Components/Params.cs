/*
 * Turns command-line arguments into a name-to-value dictionary. Each argument goes through a
 * one-pass reader that remembers the last key until a value or the next key arrives.
 */
using System;
using System.Collections.Generic;

namespace VelmeLio.Components
{
    // Параметры запуска приложения
    public static class Params
    {
        // Получение из командной строки словаря параметров запуска приложения
        public static Dictionary<string, string> FromArgs(string[] args)
        {
            var reader = new ArgsReader();
            foreach (var a in args) reader.AddArgument(a);
            // Flushes a key still waiting at the end, so a trailing "--soft" is stored as soft =
            // "".
            reader.AddValue(string.Empty);
            return reader.Dict;
        }

        // Класс для последовательного формирования параметров из командной строки
        private class ArgsReader
        {
            private string PrevKey = null;
            private int Index = 0;

            // Добавление аргумента из командной строки для обработки
            public void AddArgument(string val)
            {
                // For the arguments /ap=5 --soft 42 x, the result is ap=5, soft=42 and "3"=x. A
                // new key first flushes any pending key with an empty value. A value then fills
                // the pending key, or, with none pending, is stored under its argument position.
                var (key, value) = Parse(val);
                if (!string.IsNullOrEmpty(key))
                {
                    AddValue(string.Empty);
                    PrevKey = key;
                }

                if (!string.IsNullOrEmpty(value)) AddValue(value);

                ++Index;
            }

            // Добавление сформированного параметра в Dict
            public void AddValue(string val)
            {
                if (!string.IsNullOrEmpty(PrevKey))
                {
                    Dict[PrevKey] = val;
                    PrevKey = null;
                }
                else if (!string.IsNullOrEmpty(val)) Dict[Index.ToString()] = val;
            }

            private Tuple<string, string> Parse(string val)
            {
                if (val.StartsWith("/"))
                {
                    // RemoveEmptyEntries drops empty parts, and only the first two parts are used,
                    // so "/a=b=c" gives key a with value b. A bare "/" or "/=x" has no key, so in
                    // the second case "x" becomes positional.
                    var pair = val.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    var key = pair.Length > 0 && pair[0].Length > 1 ? pair[0].Substring(1) : null;
                    var value = pair.Length > 1 ? pair[1] : (key != null ? string.Empty : null);
                    return new Tuple<string, string>(key, value);
                }

                if (val.StartsWith("--") && val.Length > 2) return new Tuple<string, string>(val.Substring(2), null);

                return new Tuple<string, string>(null, val);
            }

            public Dictionary<string, string> Dict { get; } = new Dictionary<string, string>();
        }
    }
}
