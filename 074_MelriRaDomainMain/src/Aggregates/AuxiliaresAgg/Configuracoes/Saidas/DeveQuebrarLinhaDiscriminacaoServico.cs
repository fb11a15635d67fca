/*
 * Boolean switch telling NFS-e printing whether to honour line breaks in the service description.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class DeveQuebrarLinhaDiscriminacaoServico : Boleano
    {
        #region Construtores

        /// <summary>
        /// NoInlining keeps the JIT from inlining this constructor, so it shows as its own frame in
        /// stack traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeveQuebrarLinhaDiscriminacaoServico(bool valor)
            : base(valor, "Considerar quebra de linha da descrição do serviço ao imprimir a NFS-e")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeveQuebrarLinhaDiscriminacaoServico()
        {
            Inicializar(this);
        }

        #endregion
    }
}
