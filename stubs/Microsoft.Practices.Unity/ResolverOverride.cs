// Stand-in for Unity 4's resolver overrides (Microsoft.Practices.Unity): ParameterOverride and
// ParameterOverrides, handed on to the served Unity 5 overrides.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityFive = Unity.Resolution;

namespace Microsoft.Practices.Unity
{
    public abstract class ResolverOverride
    {
        internal abstract IEnumerable<UnityFive.ResolverOverride> Converter();

        internal static UnityFive.ResolverOverride[] Converter(ResolverOverride[] overrides)
        {
            return (overrides ?? new ResolverOverride[0]).SelectMany(o => o.Converter()).ToArray();
        }
    }

    /// <summary>Gives the value of the constructor parameter of this name, wherever it is built in the resolve.</summary>
    public class ParameterOverride : ResolverOverride
    {
        private readonly string _parameterName;
        private readonly object _parameterValue;

        public ParameterOverride(string parameterName, object parameterValue)
        {
            _parameterName = parameterName;
            _parameterValue = parameterValue;
        }

        internal override IEnumerable<UnityFive.ResolverOverride> Converter()
        {
            yield return new UnityFive.ParameterOverride(_parameterName, _parameterValue);
        }
    }

    /// <summary>Several parameter overrides, filled as a collection { { name, value }, … }.</summary>
    public class ParameterOverrides : ResolverOverride, IEnumerable<ParameterOverride>
    {
        private readonly List<ParameterOverride> _overrides = new List<ParameterOverride>();

        public void Add(string parameterName, object parameterValue)
        {
            _overrides.Add(new ParameterOverride(parameterName, parameterValue));
        }

        public IEnumerator<ParameterOverride> GetEnumerator()
        {
            return _overrides.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal override IEnumerable<UnityFive.ResolverOverride> Converter()
        {
            return _overrides.SelectMany(o => o.Converter());
        }
    }
}
