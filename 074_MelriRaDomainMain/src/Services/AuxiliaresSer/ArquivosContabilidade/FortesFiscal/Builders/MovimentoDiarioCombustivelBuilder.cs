/*
 * Turns LMC sheets into Mdc records for the Fortes Fiscal accounting file: one Mdc per sheet in
 * date order, each holding one Mdt per tank of that sheet, and each Mdt holding one Vdt per nozzle
 * feeding that tank. Callers chain Init, the four Com setters and then Build. Build reads all four
 * properties; the tank list and encerrante discontinuities are only read while a tank has nozzles.
 * Build hands the records to the shared ArquivoFortesFiscalBuilder instance instead of returning
 * them.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.MovimentosDiariosCombustivel;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders
{
    public class MovimentoDiarioCombustivelBuilder
    {
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }
        public virtual IEnumerable<Folha> FolhasLmc { get; protected set; }
        public virtual IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> DescontinuidadesEncerrante { get; protected set; }
        public virtual IEnumerable<MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis.Tanque> Tanques { get; protected set; }

        /// <summary>
        /// Private so that instances are only created through Init.
        /// </summary>
        private MovimentoDiarioCombustivelBuilder()
        {
        }

        public static MovimentoDiarioCombustivelBuilder Init()
        {
            return new MovimentoDiarioCombustivelBuilder();
        }

        public virtual MovimentoDiarioCombustivelBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        public virtual MovimentoDiarioCombustivelBuilder ComMovimentoDiarioCombustiveis(IEnumerable<Folha> folhasLmc)
        {
            FolhasLmc = folhasLmc;
            return this;
        }

        public virtual MovimentoDiarioCombustivelBuilder ComDescontinuidadesEncerrante(IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> descontinuidadesEncerrante)
        {
            DescontinuidadesEncerrante = descontinuidadesEncerrante;
            return this;
        }

        public virtual MovimentoDiarioCombustivelBuilder ComTanques(IEnumerable<MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis.Tanque> tanques)
        {
            Tanques = tanques;
            return this;
        }

        /// <summary>
        /// MdcEnumerable is lazy, so the sheets are only read when ToListEmptyWhenNull runs here;
        /// the Com setters must all be called before this point.
        /// </summary>
        public virtual void Build()
        {
            ArquivoFortesFiscalBuilder.GetInstance()
                                      .Arquivo()
                                      .ComMdc(MdcEnumerable().ToListEmptyWhenNull());
        }

        private IEnumerable<Mdc> MdcEnumerable()
        {
            // The product code is the Increment of the sheet's fuel reference. The unit price is
            // taken from the sheet's first nozzle.
            return FolhasLmc
                .OrderBy(x => x.Data)
                .Select(a => Mdc.Criar()
                            .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                            .ComDataMovimento(a.Data)
                            .ComCodigoProduto(a.CombustivelReferencia.Increment)
                            .ComValorUnitario(a.Bicos.FirstOrDefault().PrecoUnitario)
                            .ComMdt(a.Tanques.Select(tanque => CriarMdt(a, tanque)))
                );
        }

        /// <summary>
        /// Builds the tank record for one sheet. Its outflow is the sales of the nozzles linked to
        /// that tank, not a figure stored on the tank.
        /// </summary>
        private Mdt CriarMdt(Folha folha, TanqueLmc tanque)
        {
            // A nozzle belongs to the tank when its NumeroTanque equals the tank's Numero. This
            // filtered sequence feeds both the sales sum and the Vdt list.
            var bicos = folha.Bicos.Where(x => x.NumeroTanque.Equals(tanque.Numero));

            var volumeTotalVendidoTanque = bicos.Sum(x => x.VolumeVendido);
            // Book stock is the available volume minus the nozzle sales. For example, 10000
            // available with 3000 sold gives 7000.
            var estoqueEscritural = tanque.VolumeDisponivel - volumeTotalVendidoTanque;
            // Loss and gain are the size of the gap between the measured final volume and the book
            // stock, and at most one of them is non-zero. With a book stock of 7000, a final
            // volume of 6950 gives a loss of 50 and a gain of 0. A final volume of 7020 gives a
            // loss of 0 and a gain of 20.
            var valorPerda = ((tanque.VolumeFinal - estoqueEscritural) < 0 ) ? (tanque.VolumeFinal - estoqueEscritural) * -1 : 0;
            var valorGanho = ((tanque.VolumeFinal - estoqueEscritural) > 0) ? (tanque.VolumeFinal - estoqueEscritural) : 0;
            var estoqueFechamento = tanque.VolumeFinal;

            return Mdt.Criar()
                .ComCodigoTanque(tanque.Numero)
                .ComEstoqueInicial(tanque.VolumeInicial)
                .ComVolumeRecebido(tanque.VolumeRecebido)
                .ComVolumeDisponivel(tanque.VolumeDisponivel)
                .ComVolumeSaidas(volumeTotalVendidoTanque)
                .ComEstoqueEscritural(estoqueEscritural)
                .ComValorPerda(valorPerda)
                .ComValorGanho(valorGanho)
                .ComEstoqueFechamento(estoqueFechamento)
                .ComVdt(
                    bicos.Select(bico => {
                        // Finds the pump that owns this nozzle through the registered tank with
                        // the same number. The pump code becomes 0 when no such tank or pump is
                        // found.
                        var tanqueCadastro = Tanques.FirstOrDefault(x => x.Numero == tanque.Numero);
                        var bomba = tanqueCadastro != null ? tanqueCadastro.Bombas.FirstOrDefault(x => x.BicosReferencia.Contains(bico.BicoReferencia)) : null;
                        Vdt vdt = Vdt.Criar()
                            .ComCodigoBomba(bomba != null ? bomba.Numero : 0)
                            .ComCodigoBico(bico.Numero)
                            .ComAfericaoBomba(bico.VolumeAfericoes)
                            .ComVendasBico(bico.VolumeVendido);

                        // The intervention data comes from the first supplied discontinuity whose
                        // nozzle number matches this nozzle.
                        var descontinuidadeEncerrante = this.DescontinuidadesEncerrante.FirstOrDefault(x =>
                            x.QuebraContinuidadeEncerrante.NumeroBico == bico.Numero);

                        // When there is no matching discontinuity, the Vdt keeps only its pump,
                        // nozzle, calibration and sales values.
                        if (descontinuidadeEncerrante == null)
                            return vdt;

                        // The reason is written as the enum's description text. The readings are
                        // the encerrante values taken before and after the replacement.
                        vdt = vdt.ComNumeroIntervencao(descontinuidadeEncerrante.Id.Increment)
                            .ComMotivoIntervencao(MelriRa.Infrastructure.Crosscutting.Helper.HelperEnum.RetornarDescricao(descontinuidadeEncerrante.MotivoDescontinuidade))
                            .ComCnpjEmpresaIntervencao(descontinuidadeEncerrante.CNPJDaEmpresaQueEfetuouASubstituicao)
                            .ComNomeInterventor(descontinuidadeEncerrante.NomeInterventor)
                            .ComCpfInterventor(descontinuidadeEncerrante.CPFDoTecnicoQueEfetuouASubstituicao)
                            .ComLeituraInicial(descontinuidadeEncerrante.ValorEncerranteAntesSubstituicao)
                            .ComLeituraFinal(descontinuidadeEncerrante.ValorEncerranteAposSubstituicao);
                        return vdt;
                    })
                );
        }
    }
}
