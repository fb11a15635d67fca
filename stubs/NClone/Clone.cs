// Stand-in for NClone.Clone (NClone, not served): ObjectGraph makes a deep copy of an object graph,
// field by field, keeping shared references and cycles as they are in the source. Strings, delegates,
// types and other immutable values are shared; a CustomReplicationBehavior on a field, or on the
// property whose backing field it is, applies to that field.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using NClone.MetadataProviders;

namespace NClone
{
    public static class Clone
    {
        private const BindingFlags Instancia = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static T ObjectGraph<T>(T source)
        {
            return (T)Replicar(source, new Dictionary<object, object>(new ComparadorReferencia()));
        }

        private static object Replicar(object origem, Dictionary<object, object> copias)
        {
            if (origem == null)
                return null;

            var tipo = origem.GetType();
            if (Imutavel(tipo))
                return origem;

            if (copias.TryGetValue(origem, out var existente))
                return existente;

            if (origem is Array matriz)
            {
                var copiaMatriz = (Array)matriz.Clone();
                copias[origem] = copiaMatriz;
                if (!Imutavel(tipo.GetElementType()))
                    foreach (var indices in Indices(matriz))
                        copiaMatriz.SetValue(Replicar(matriz.GetValue(indices), copias), indices);
                return copiaMatriz;
            }

            var copia = FormatterServices.GetUninitializedObject(tipo);
            if (!tipo.IsValueType)
                copias[origem] = copia;

            for (var atual = tipo; atual != null; atual = atual.BaseType)
            {
                foreach (var campo in atual.GetFields(Instancia))
                {
                    var valor = campo.GetValue(origem);
                    var comportamento = Comportamento(campo);
                    if (comportamento == ReplicationBehavior.IgnoreIfNull && valor == null)
                        continue;

                    campo.SetValue(copia, comportamento == ReplicationBehavior.Copy ? valor : Replicar(valor, copias));
                }
            }

            return copia;
        }

        private static bool Imutavel(Type tipo)
        {
            return tipo.IsPrimitive || tipo.IsEnum || tipo.IsPointer || tipo == typeof(string) || tipo == typeof(decimal)
                   || tipo == typeof(DateTime) || tipo == typeof(DateTimeOffset) || tipo == typeof(TimeSpan) || tipo == typeof(Guid)
                   || typeof(Delegate).IsAssignableFrom(tipo) || typeof(MemberInfo).IsAssignableFrom(tipo);
        }

        private static ReplicationBehavior? Comportamento(FieldInfo campo)
        {
            var atributo = campo.GetCustomAttribute<CustomReplicationBehaviorAttribute>()
                           ?? PropriedadeDoCampo(campo)?.GetCustomAttribute<CustomReplicationBehaviorAttribute>(true);
            return atributo?.Behavior;
        }

        /// <summary>
        /// The property that a field backs: "&lt;Nome&gt;k__BackingField" for an auto-property, else the
        /// property whose name is the field's without leading underscores, ignoring case.
        /// </summary>
        private static PropertyInfo PropriedadeDoCampo(FieldInfo campo)
        {
            var nome = campo.Name.StartsWith("<", StringComparison.Ordinal)
                ? campo.Name.Substring(1, campo.Name.IndexOf('>') - 1)
                : campo.Name.TrimStart('_');
            return campo.DeclaringType.GetProperties(Instancia)
                .FirstOrDefault(p => string.Equals(p.Name, nome, StringComparison.OrdinalIgnoreCase));
        }

        private static IEnumerable<int[]> Indices(Array matriz)
        {
            if (matriz.Length == 0)
                yield break;

            var indices = new int[matriz.Rank];
            for (var dimensao = 0; dimensao < matriz.Rank; dimensao++)
                indices[dimensao] = matriz.GetLowerBound(dimensao);

            while (true)
            {
                yield return (int[])indices.Clone();
                var d = matriz.Rank - 1;
                while (d >= 0 && ++indices[d] > matriz.GetUpperBound(d))
                {
                    indices[d] = matriz.GetLowerBound(d);
                    d--;
                }
                if (d < 0)
                    yield break;
            }
        }

        private sealed class ComparadorReferencia : IEqualityComparer<object>
        {
            bool IEqualityComparer<object>.Equals(object x, object y) => ReferenceEquals(x, y);

            public int GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
        }
    }
}
