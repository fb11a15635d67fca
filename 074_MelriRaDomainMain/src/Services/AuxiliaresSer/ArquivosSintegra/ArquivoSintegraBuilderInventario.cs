using System;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    /// <summary>
    /// Builds 74 inventory records; nothing is read unless ComRegistro74(true) was called before
    /// Build.
    /// </summary>
    public class ArquivoSintegraBuilderInventario
    {
        #region Ctor
        public ArquivoSintegraBuilderInventario(Func<Inventario> obterInventario)
        {
            // Stored unevaluated, so the inventory is only loaded when Build runs with the flag
            // on.
            _obterInventario = obterInventario;
        }
        #endregion

        private readonly Func<Inventario> _obterInventario;

        #region Prop
        /// <summary>
        /// Propriedade para realizar o controle de geração do registro 74
        /// </summary>
        public virtual bool GerarRegistro74 { get; private set; }
        #endregion

        #region Api
        /// <summary>
        /// metodo para inicia a intancia da classe e assossia as propriedades necessarias
        /// </summary>
        /// <param name="obterInventario">expressão para obter os inventarios.</param>
        public static ArquivoSintegraBuilderInventario Init(Func<Inventario> obterInventario)
        {
            return new ArquivoSintegraBuilderInventario(obterInventario);
        }
        /// <summary>
        /// Metodo para informar que o registro 74 deve ser gerado
        /// </summary>
        public virtual ArquivoSintegraBuilderInventario ComRegistro74(bool gerarRegistro74)
        {
            GerarRegistro74 = gerarRegistro74;
            return this;
        }
        /// <summary>
        /// Metodo pai para geracao do registro 74.
        /// </summary>
        public virtual void Build(SintegraDefault sintegra)
        {
            if (GerarRegistro74)
            {
                // Evaluated once per Build; every item shares this one inventory instance.
                var inventario = _obterInventario();
                // Items run in parallel on the same sintegra instance, so GerarRegistro74 must be
                // safe for concurrent calls and the order of the resulting 74 records is not
                // fixed.
                Parallel.ForEach(inventario.Itens, x => ArquivoSintegraRegistro74.GerarRegistro74(x, inventario, sintegra));
            }
        }
        #endregion
    }
}
