/*
 * Turns production orders into Registro7500 entries, each with Registro7510 component lines, and
 * appends them to the accounting file held by ArquivoDominioBuilder. Callers start with Criar, set
 * orders, holidays and working days through the Com methods, then call CriarRegistros7500. Orders
 * must be set before that call, because the loop enumerates OrdensProducao directly. Holidays and
 * working days are used only for each order's forecast completion date.
 */
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro7500Builder
    {
        public virtual IEnumerable<OrdemProducao> OrdensProducao { get; protected set; }
        public virtual IEnumerable<IFeriado> Feriados { get; protected set; }
        public virtual IEnumerable<DiaTrabalho> DiasTrabalho { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro7500Builder() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro7500Builder(IEnumerable<OrdemProducao> ordensproducao, IEnumerable<IFeriado> feriados, IEnumerable<DiaTrabalho> diastrabalho)
        {
            OrdensProducao = ordensproducao;
            Feriados = feriados;
            DiasTrabalho = diastrabalho;
        }

        /// <summary>
        /// Copies the three current collections into a new instance. The Com methods assign on this
        /// before calling it, so both the caller's instance and the returned one end up holding the
        /// new value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Registro7500Builder Build()
        {
            return new Registro7500Builder(OrdensProducao, Feriados, DiasTrabalho);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Registro7500Builder Criar()
        {
            return new Registro7500Builder();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro7500Builder ComOrdensProducao(IEnumerable<OrdemProducao> ordensproducao)
        {
            // OrderBy is deferred, so sorting by Numero runs whenever the orders are enumerated.
            // It sets the order in which Registro7500 entries are appended.
            OrdensProducao = ordensproducao.OrderBy(x => x.Numero);
            return Build();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro7500Builder ComFeriados(IEnumerable<IFeriado> feriados)
        {
            Feriados = feriados;
            return Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro7500Builder ComDiasTrabalho(IEnumerable<DiaTrabalho> diastrabalho)
        {
            DiasTrabalho = diastrabalho;
            return Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void CriarRegistros7500()
        {
            // The direct cast throws InvalidCastException if the shared file is of another type.
            ArquivoDominioSistemas arquivoDominio = (ArquivoDominioSistemas)ArquivoDominioBuilder.GetInstance().GetArquivo();

            foreach (OrdemProducao ordem in OrdensProducao)
            {
                arquivoDominio.AdicionarRegistro7500(MontarRegistro7500(ordem));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro7500 MontarRegistro7500(OrdemProducao ordem)
        {

            // The forecast completion date is computed from the Feriados and DiasTrabalho set on
            // this builder at call time.
            return Registro7500.Criar()
                .ComData(ordem.ObterDataInicio())
                .ComNumeroOrdemProducao(ordem.Numero)
                .ComProdutoProduzir(ordem.ProdutoProduzidoDescricao)
                .ComQuantidade(ordem.Quantidade)
                .ComPrevisaoConclusao(ordem.ObterDataPrevisaoConclusao(Feriados, DiasTrabalho))
                .ComRegistro7510(ListaRegistro7510(ordem));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<Registro7510> ListaRegistro7510(OrdemProducao ordem)
        {
            // Raw materials that share a ProdutoReferencia collapse into one Registro7510. The
            // code comes from the first item's Produto and the quantities are summed, so entries
            // of 2 and 3 for one reference give a single line of 5.
            return ordem.FichaTecnica.ObterMateriasPrimas()
                .GroupBy(x => x.ProdutoReferencia)
                .Select(group => Registro7510.Criar()
                    .ComCodigoProdutoComponente(group.FirstOrDefault().Produto.CodigoInterno)
                    .ComQuantidadeProdutoComponente(group.Sum(x => x.QuantidadeNecessaria)));
        }
    }
}
