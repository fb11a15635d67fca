/*
 * Builds an outgoing electronic invoice (NF-e) from this mobile order. It loads the company's
 * configured NF-e sequence for series and number, then gathers payments, the receipt and the
 * items. It settles the freight modality and freight value and spreads the freight over the items
 * as deductions. It also collects the CPF/CNPJ documents allowed to fetch the XML, and passes
 * everything to MovimentacaoFactory. It also changes the order itself: ValorFrete can be zeroed
 * and IndicadorPresenca defaulted, and both happen before those values are read further down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public partial class PedidoMobile
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual NotaFiscalEletronicaSaida CriarNotaFiscalEletronicaSaida()
        {
            SequenciaNFe sequenciaSaida;
            
            // The `as` cast gives null when the stored sequence is not a SequenciaNFe, so a
            // sequence of the wrong kind raises the same exception as a missing one.
            sequenciaSaida = this.SequenciaMovimentacaoRepository.GetOneBy<ObjectId>(x => x.Id, this.EmpresaAtual.Configuracao.SequenciaNFeId.ToObjectId()) as SequenciaNFe;
            
            if (sequenciaSaida == null)
                throw new Exception("Sequência de movimentação para NF-e não definida.");

            IEnumerable<ItemPagamento> pagamentos;
            // The same payment sequence is passed to GetRecebimento and later to the factory, so
            // it is enumerated more than once.
            pagamentos = this.GetItensPagamentos();

            Recebimento recebimento;
            recebimento = this.GetRecebimento(pagamentos);

            IItem[] itens;
            itens = this.GetItens(TipoMovimentacao.NotaFiscalEletronicaSaida);

            int codigoModalidadeFrete;
            // An explicit modality is kept when it is nonzero or when any freight is charged. For
            // example, modality 0 with ValorFrete 15.00 keeps 0, while modality 0 with zero
            // freight becomes 9.
            if (this.ModalidadeFrete != 0 || !this.ValorFrete.Equals(decimal.Zero))
                codigoModalidadeFrete = this.ModalidadeFrete;
            else
                codigoModalidadeFrete = 9;

            Pessoa destinatario = null;

            // Any null link in the chain yields null. Two nulls compare equal in the check below,
            // so if both states are missing the same-state branch is taken.
            int? estadoEmitente = this.Emitente?.ToPessoaMovimentacao()?.Endereco?.Municipio?.Estado?.CodigoIbge;
            int? estadoCliente = this.Cliente?.ToPessoaMovimentacao()?.Endereco?.Municipio?.Estado?.CodigoIbge;

            ModalidadeFrete modalidadeFrete;

            // This branch runs only for code 9 with matching states. The company's default
            // modality replaces 9, and a recipient is loaded (the order's DestinatarioId, or the
            // configured final consumer when it is empty). That recipient later becomes the
            // EnteGovernamental. On the other path destinatario stays null.
            if (codigoModalidadeFrete == 9 && estadoEmitente == estadoCliente)
            {
                modalidadeFrete = (ModalidadeFrete)ModalidadeFreteFactory.Init().SetarValorFrete(this.ValorFrete).FromEnum(this.EmpresaAtual.Configuracao.ModalidadeFretePadrao.GetValueOrDefault());

                ObjectId destinatarioId;
                if (this.DestinatarioId == ObjectId.Empty)
                    destinatarioId = this.EmpresaAtual.Configuracao.ConsumidorFinalId.ToObjectId();
                else
                    destinatarioId = this.DestinatarioId;

                destinatario = this.PessoaRepository.GetById(destinatarioId);
            }
            else
                modalidadeFrete = (ModalidadeFrete)ModalidadeFreteFactory.Init().SetarValorFrete(this.ValorFrete).FromEnum(codigoModalidadeFrete);

            // When the factory gives no ModalidadeFrete, or gives SemFrete, the freight is
            // cleared, so zero is prorated below and the order itself no longer carries freight.
            if (modalidadeFrete == null || HelperObject.Is<SemFrete>(modalidadeFrete))
                this.ValorFrete = decimal.Zero;

            // ValorFrete is split across items whose IntegrarFinanceiro is false, using
            // ValorTotalFinal as the basis, and each share is written to Deducao. Items that are
            // not IItemDocumentoAuxiliar get nothing.
            ItemHelper.Ratear<IItemDocumentoAuxiliar>(itens.Where(x => !x.IntegrarFinanceiro).OfType<IItemDocumentoAuxiliar>(),
                    x => x.ValorTotalFinal,
                    (item, valor) => item.Deducao = valor,
                    this.ValorFrete);

            // ToListEmptyWhenNull turns a null search result into an empty list, so the code below
            // never sees null.
            List<Pessoa> motoristas = this.PessoaRepository.Find(PessoaSpecifications.AtivoPorTipoCadastro(true, TipoPessoaCadastro.Motorista)).ToListEmptyWhenNull();
            List<string> cnpjAutorizadoXml = new List<string>();
            if (motoristas.Any())
            {
                // Drivers without a document are skipped. Repeated entries are removed by Distinct
                // when the list is handed to the factory.
                cnpjAutorizadoXml.AddRange(motoristas.Select(x => x.Documento).Where(x => !string.IsNullOrEmpty(x)));
                cnpjAutorizadoXml.AddRange(motoristas.Select(x => x.Documento).Where(x => !string.IsNullOrEmpty(x)));
            }

            // The company's configured documents are added whether or not there are drivers.
            cnpjAutorizadoXml.AddRange(this.EmpresaAtual.Configuracao.AutorizacaoObterXml.CpfCnpjs.Cast<string>());

            // A presence indicator of 0 is replaced with 3 and stored back on the order before it
            // is cast to the enum.
            if (this.IndicadorPresenca == 0)
                this.IndicadorPresenca = 3;

            // Emission and exit dates both use local DateTime.Now. The complementary information
            // joins the observation and the vehicle text with a space, and Trim removes the space
            // left when either one is empty.
            MovimentacaoFactory movimentacaoFactory = MovimentacaoFactory.Init()
                .SetarFinalidadeEmissao(new NFeNormal())
                .SetarNaturezaOperacao(new Venda())
                .SetarEmpresa(this.Empresa)
                .SetarVendedor(this.Vendedor)
                .SetarIndicadorPresenca((IndicadorPresenca)this.IndicadorPresenca)
                .AdicionarCpfCnpjAutorizacaoObterXmlNFe(cnpjAutorizadoXml.Distinct())
                .SetarDataEmissao(DateTime.Now)
                .SetarDataSaida(DateTime.Now)
                .SetarCliente(this.Cliente.ToPessoaMovimentacao())
                .SetarEmitente(this.Emitente.ToPessoaMovimentacao())
                .AdicionarItens(itens)
                .SetarStatusMovimentacao(this.InicializarPropriedadesStatusMovimentacao())
                .SetarSerie(sequenciaSaida.Serie)
                .SetarRecebimento(recebimento)
                .SetarNumeroNF(sequenciaSaida.Numero.ToString())
                .SetarItensPagamentos(pagamentos)
                .SetarOperacaoFiscal(this.OperacaoFiscal)
                .SetarModalidadesFrete(modalidadeFrete)
                .SetarVendedor(this.Vendedor)
                .SetarEndereco(this.EnderecoEntrega)
                .SetarTipoMovimentacao(TipoMovimentacao.NotaFiscalEletronicaSaida)
                .SetarValorDesconto(this.ValorDesconto)
                .SetarInformacoesSobreNFe(this.ObterInformacoesSobreNFe())
                .SetarInformacoesComplementares(string.Format("{0} {1}", this.Observacao, ObterObservacaoVeiculo((DadosVeiculoMaquinaEquipamento)this.VeiculoMaquinaEquipamentoNFeSaida)).Trim())
                .SetarInformacaoInteresseFiscoPisCofins(this.ObterInformacaoInteresseFiscoPisCofins(itens))
                .SetarVeiculoMaquinaEquipamnento(this.VeiculoMaquinaEquipamentoNFeSaida)
                .SetarDesconto(this.ValorDesconto.GetValueOrDefault(decimal.Zero));

            // Referenced movements are copied to an array only when present; otherwise null goes
            // to the factory.
            IEnumerable<MovimentacaoReferenciada> movs = this.MovimentacoesReferenciadas;
            MovimentacaoReferenciada[] mov = null;
            if (movs != null)
            {
                mov = movs.ToArray();
            }

            // The `as` cast returns null if the factory builds something other than a
            // NotaFiscalEletronicaSaida.
            return movimentacaoFactory
                .AdicionarMovimentacoesReferenciadas(mov)
                .SetarInformacoesSobreComplemento(this.ObterInformacoesSobreComplemento())
                .SetarDesconto(this.ValorDescontoTotal)
                .SetarTipoOrgaoGovernamental(OrgaoGovernamental.Outros)
                .SetarTipoOperacaoEnteGovernamental(TipoOperacaoEnteGovernamental.PessoaFisica)
                .SetarEnteGovernamental(destinatario != null ? destinatario.ToPessoaMovimentacao() : null)
                .Criar() as NotaFiscalEletronicaSaida;
        }
    }
}
