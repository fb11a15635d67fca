/*
 * Builds one instance of T when the factory is constructed and returns that same instance from
 * Versao on every read.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Classes
{
    public class LivroCaixaDigitalProdutorRuralFactory<T> where T : new()
    {
        private readonly T _versao;

        public LivroCaixaDigitalProdutorRuralFactory()
        {
            _versao = Activator.CreateInstance<T>();
        }

        public T Versao => _versao;
    }
}
