/*
 * Holds either one value or an array of values together with a parameter name, and Satisfy tests
 * them with a caller-supplied predicate. A ContractFailedException is thrown when the predicate
 * fails. The constructor used sets the mode flag, which decides whether the single field or the
 * array is read.
 */
using System;
using System.Linq;

namespace GuardExtensions
{
    public class LambdaContract<T>
    {
        private readonly T _obj;
        private readonly T[] _objs;
        private readonly string _paramName;
        private readonly bool _isSingleMode;

        public LambdaContract(T obj, string paramName)
        {
            _obj = obj;
            _paramName = paramName;
            _isSingleMode = true;
        }

        public LambdaContract(T[] objs, string paramName)
        {
            if (objs == null)
            {
                throw new ArgumentNullException("objs");
            }
            _objs = objs;
            _paramName = paramName;
            _isSingleMode = false;
        }

        public void Satisfy(Func<T, bool> contractFunc)
        {
            if (_isSingleMode && !contractFunc(_obj))
            {
                throw new ContractFailedException(_paramName, "is not satisfied contract expression");
            }

            // Any stops at the first element for which the predicate returns false; an empty array
            // always passes.
            if(!_isSingleMode && _objs.Any(o => !contractFunc(o)))
                throw new ContractFailedException(_paramName, "is not satisfied contract expression");
        }
    }
}
