/*
 * Builds Fortes Fiscal disassembly records (Dmo) from production orders that carry a disassembly.
 * Callers take the shared instance from GetInstance, set the parameters and the fetch delegate
 * through the chained Com methods, then call Build. Build runs the delegate with the stored
 * parameters and maps each returned order to one Dmo with nested Dmd items. Because every caller
 * gets the same instance, values set earlier stay in place until overwritten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.DesmontagensMercadorias;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Industrias
{
    public class DesmontagemBuilder
    {
        /// <summary>
        /// Single shared instance, created on the first GetInstance call.
        /// </summary>
        private static DesmontagemBuilder _Instance;
        /// <summary>
        /// Build invokes this delegate directly, so it must be set through
        /// ComActionObterDesmontagens before Build runs.
        /// </summary>
        private Func<ParametrosArquivoContabilidade, IEnumerable<OrdemProducao>> _ActionObterDesmontagens;
        private ParametrosArquivoContabilidade _Parametros;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DesmontagemBuilder GetInstance()
        {
            // The null-coalescing assignment creates the instance only while the field is still
            // null; every later call returns that same object.
            return _Instance ?? (_Instance = new DesmontagemBuilder());
        }

        public virtual Func<ParametrosArquivoContabilidade, IEnumerable<OrdemProducao>> ActionObterDesmontagens
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _ActionObterDesmontagens;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
                _ActionObterDesmontagens = value;
            }
        }

        public virtual ParametrosArquivoContabilidade Parametros
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _Parametros;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
                _Parametros = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual DesmontagemBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual DesmontagemBuilder ComActionObterDesmontagens(Func<ParametrosArquivoContabilidade, IEnumerable<OrdemProducao>> actionObterDesmontagens)
        {
            ActionObterDesmontagens = actionObterDesmontagens;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Dmo> Build()
        {
            // Each order yields one Dmo: the establishment code from Parametros.FortesFiscal, the
            // disassembly's start and end times as the date range, the order number, and the
            // produced product with its stock quantity. Each disassembly item adds one Dmd
            // carrying its own product and stock quantity.
            return ActionObterDesmontagens(Parametros).Select(a => Dmo.Criar().ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                .ComDataInicial(a.Desmontagem.DataHoraInicio).ComDataFinal(a.Desmontagem.DataHoraFim)
                .ComOrdemServico(a.Numero).ComProduto(a.Desmontagem.ProdutoProduzido.ProdutoEmpresa.Id.Increment).ComQuantidade(a.Desmontagem.Estoque
                .Quantidade).ComDmd(a.Desmontagem.Itens.Select(item => Dmd.Criar().ComProduto(item.ProdutoEmpresa.Id.Increment)
                    .ComQuantidade(item.Estoque.Quantidade)).ToListEmptyWhenNull())).ToListEmptyWhenNull();
        }
    }
}
