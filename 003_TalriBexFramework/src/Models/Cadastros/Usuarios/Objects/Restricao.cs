/*
 * Records the rights a user has on one module. CriarDireitos converts named flags to TipoDireito
 * and keeps only those the module allows according to Modulo.ObterDireitosModulo. Unless
 * Visualizar is explicitly false, it then adds the module's remaining rights as true and appends
 * the result to Direitos. Each call appends, so repeated calls accumulate entries.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Usuarios;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.Usuarios.Objects
{
    public class Restricao
    {        
        public Restricao(int codigoModulo)
        {
            // Plain cast: a number with no matching TipoModulo member still converts, and
            // ObterDireitosModulo then returns null for it.
            TipoModulo = (TipoModulo)codigoModulo;
            Direitos = new List<Direito>();
        }

        public void CriarDireitos(IEnumerable<KeyValuePair<string, bool>> direitos)
        {
            var direitosConvertidos = direitos.Select(d => new KeyValuePair<TipoDireito, bool>(HelperExtensions.StringToEnum<TipoDireito>(d.Key), d.Value)).ToList();

            ValidarDireitos(direitosConvertidos);
        }

        private void ValidarDireitos(IReadOnlyCollection<KeyValuePair<TipoDireito, bool>> direitos)
        {
            var direitosModulo = Modulo.ObterDireitosModulo(TipoModulo);
            var direitosAtualizados = AtualizarDireitos(direitos, direitosModulo);

            // An explicit false for Visualizar discards the whole set and leaves Direitos
            // unchanged; leaving Visualizar out of the input does not block.
            if(direitosAtualizados.Any(d => d.Key == TipoDireito.Visualizar && !d.Value))
            {
                return;
            }

            // Rights the module allows but the input did not mention are granted. Example: empty
            // input keeps no pairs, so every right of the module is added as true.
            var direitosModuloFaltantes = direitosModulo
                .Where(d => direitosAtualizados.All(di => di.Key != d))
                .Select(d => new KeyValuePair<TipoDireito, bool>(d, true));

            direitosAtualizados.AddRange(direitosModuloFaltantes);

            AdicionarDireitos(new DireitoModulo(direitosAtualizados));
        }

        /// <summary>
        /// Walks every TipoDireito value and keeps one when the module allows it and some input key
        /// matches it, comparing the value's description with the key's name. Each kept value takes
        /// the flag of the first matching input pair, so the output follows enum order and has at
        /// most one pair per right.
        /// </summary>
        private List<KeyValuePair<TipoDireito, bool>> AtualizarDireitos(IReadOnlyCollection<KeyValuePair<TipoDireito, bool>> direitos, IEnumerable<TipoDireito> direitosModulo) => Enum.GetValues(typeof(TipoDireito))
            .Cast<TipoDireito>()
            .Where(m => direitos.Any(d => m.GetDescriptionEnum() == d.Key.GetNameEnum()) && direitosModulo.Contains(m))
            .Select(direitoFiltrado => new
            {
                direitoFiltrado,
                direito = direitos.FirstOrDefault(d => direitoFiltrado.GetDescriptionEnum() == d.Key.GetNameEnum())
            }).Select(b => new KeyValuePair<TipoDireito, bool>(b.direitoFiltrado, b.direito.Value))
            .ToList();                       

        public TipoModulo TipoModulo { get; }
        public List<Direito> Direitos { get; }

        private void AdicionarDireitos(DireitoModulo direitoBase)
        {
            Direitos.AddRange(direitoBase.Direitos);
        }
    }    
}
