/*
 * Builds the normal CT-e block of a transport document for other services from the domain
 * conhecimento, and returns null for any type other than Normal or Outros. A single extension
 * method reads three parts of the cte: its ConhecimentoTransporteEletronicoOutrosServicos part for
 * the service, referenced documents and insurance, its Modal for the road block, and its
 * substitution keys. It assembles them through the Criar/Com builders. The road block's
 * authorization term and state registration number are chosen from the service type and from
 * whether the start and end municipalities share a UF code.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCteSubs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class InfCteOsNormProjection
    {
        /// <summary>
        /// Each sub-block is built into a local first, and the optional blocks (modal,
        /// substitution) stay null when their source data is absent, so the final builder receives
        /// null for them.
        /// </summary>
        public static InfCTeNorm MorfarInfCteOsNorm(
            this ConhecimentoTransporteEletronico cte)
        {
            // Both comparisons are evaluated, and the condition is true only when the type is
            // neither Normal nor Outros; for any other type the caller gets null instead of a
            // block.
            if ((cte.Tipo != TipoCte.Normal) & (cte.Tipo != TipoCte.Outros))
                return null;

            // The service description and quantity are read straight from the outros-serviços
            // part, which is dereferenced without a check, so that part must be set for Normal and
            // Outros documents.
            var infoServico = InfServico
                .Criar()
                .ComDescricaoServico(cte.ConhecimentoTransporteEletronicoOutrosServicos.ServicoPrestado)

                .ComInformacaoQuantidade(InfQ
                        .Criar()
                        .ComQuantidade(cte.ConhecimentoTransporteEletronicoOutrosServicos.Quantidade)
                );

            // Each referenced document maps to one InfDocRef carrying its number, series,
            // subseries, issue date and value, in source order.
            var docsRef = cte.ConhecimentoTransporteEletronicoOutrosServicos.DocumentosReferenciados
                .Select(x => InfDocRef
                    .Criar()
                    .ComNumeroDocumento(x.Numero)
                    .ComSerie(x.Serie)
                    .ComSubSerie(x.Subserie)
                    .ComDataEmissao(x.DataEmissao)
                    .ComValorDocumento(x.Valor)
                )
                .ToListEmptyWhenNull();

            // Each insurance entry becomes one Seg; the responsible-party enum is sent as its
            // integer value, and the insurer name passes through CopiarTexto with a limit of 30.
            var seguros = cte.ConhecimentoTransporteEletronicoOutrosServicos.Seguros
                .Select(x => Seg
                    .Criar()
                    .ComResponsavelSeguro((int)x.Responsavel)
                    .ComNomeSeguradora(x.NomeSeguradora.CopiarTexto(30))
                    .ComNumeroApolice(x.Apolice)
                )
                .ToListEmptyWhenNull();

            // The null-conditional gives null when Modal is absent, and then no modal block is
            // built. When the modal is present, its vehicle block appears only if Proprietario is
            // set, with the vehicle UF, plate and Renavam read from Proprietario.Veiculo.
            // Fretamento is read with no null check.
            var modalRodovierio = cte.Modal?.To<RodoviarioCteOs>();

            // The version string is fixed at 4.00, and the same two rules are used for the road
            // block and for the owner. The term is kept for either cross-border service type or
            // when the start and end UF codes differ. Since && binds before ||, the registration
            // number is kept for a municipal or special cross-border service within one UF.
            // Example: a municipal service with UF codes 41 and 41 gives the number and no term;
            // with 41 and 35 it gives the term and no number. A special cross-border service with
            // 41 and 41 gives both.
            var infModal = modalRodovierio.IsNull()
                ? null
                : InfModal
                    .Criar()
                    .ComVersaoModal("4.00")
                    .ComModal(
                        Rodo
                            .Criar()
                            .ComTermoAutorizacaoFretamento(
                                cte.TipoServico == TipoServicoCTe.TransporteInternacionalCargaTransfronteira ||
                                cte.TipoServico == TipoServicoCTe.TransporteInternacionalCargaTransfronteiraEspecial ||
                                cte.MunicipioInicio.Uf.CodigoIbge != cte.MunicipioFim.Uf.CodigoIbge
                                    ? modalRodovierio.TermoAutorizacaoFretamento
                                    : null)
                            .ComNumeroRegistroEstadual(
                                cte.TipoServico == TipoServicoCTe.TransporteMunicipal &&
                                cte.MunicipioInicio.Uf.CodigoIbge == cte.MunicipioFim.Uf.CodigoIbge
                                || cte.TipoServico == TipoServicoCTe.TransporteInternacionalCargaTransfronteiraEspecial &&
                                cte.MunicipioInicio.Uf.CodigoIbge == cte.MunicipioFim.Uf.CodigoIbge
                                    ? modalRodovierio.NumeroRegistroEstadual
                                    : null)
                            .ComVeiculo(modalRodovierio.Proprietario.IsNull()
                                ? null
                                : Veic
                                    .Criar()
                                    .ComProprietarioVeiculo(
                                        Prop
                                            .Criar()
                                            .ComDocumento(modalRodovierio.Proprietario.CpfCnpj)
                                            .ComIe(modalRodovierio.Proprietario.Ie)
                                            .ComTermoAutorizacaoFretamento(
                                                cte.TipoServico ==
                                                TipoServicoCTe
                                                    .TransporteInternacionalCargaTransfronteira ||
                                                cte.TipoServico ==
                                                TipoServicoCTe
                                                    .TransporteInternacionalCargaTransfronteiraEspecial ||
                                                cte.MunicipioInicio.Uf.CodigoIbge !=
                                                cte.MunicipioFim.Uf.CodigoIbge
                                                    ? modalRodovierio.TermoAutorizacaoFretamento
                                                    : null)
                                            .ComNumeroRegistroEstadual(
                                                cte.TipoServico == TipoServicoCTe.TransporteMunicipal &&
                                                cte.MunicipioInicio.Uf.CodigoIbge ==
                                                cte.MunicipioFim.Uf.CodigoIbge
                                                || cte.TipoServico ==
                                                TipoServicoCTe
                                                    .TransporteInternacionalCargaTransfronteiraEspecial &&
                                                cte.MunicipioInicio.Uf.CodigoIbge ==
                                                cte.MunicipioFim.Uf.CodigoIbge
                                                    ? modalRodovierio.NumeroRegistroEstadual
                                                    : null)
                                            .ComRazaoSocialNomeProprietario(
                                                modalRodovierio.Proprietario.Nome)
                                            .ComTipoProprietario(
                                                (int)modalRodovierio.Proprietario.Tipo)
                                            .ComUf(modalRodovierio.Proprietario.Uf)
                                    )
                                    .ComUf(modalRodovierio.Proprietario.Veiculo.Uf.Sigla)
                                    .ComPlaca(modalRodovierio.Proprietario.Veiculo.Placa)
                                    .ComRenavam(modalRodovierio.Proprietario.Veiculo.Renavam)

                            )
                            .ComInformacaoFretamento(InfFretamento
                                .Criar()
                                .ComTipoFretamento(modalRodovierio.Fretamento.TipoFretamento)
                                .ComDataHoraViagem(modalRodovierio.Fretamento.DataHoraViagem)
                            )
                    )
                ;


            // The substitution block exists only when the substituted key is non-empty, and an
            // empty annulment key inside it is sent as null through IsEmptyUseNull.
            var infoCteSub = !string.IsNullOrEmpty(cte.ChaveAcessoSubstituido)
                ? InfCteSub
                    .Criar()
                    .ComChaveCte(cte.ChaveAcessoSubstituido.IsEmptyUseNull())
                    .ComChaveCteAnulacao(cte.ChaveAcessoSubstituidoAnulacao.IsEmptyUseNull())
                : null;

            // Null modal or substitution blocks are handed to the builder as they are.
            var cteOs = InfCTeNorm.Criar()
                .ComInformacaoServico(infoServico)
                .ComInformacoesDocumentosReferenciados(docsRef)
                .ComInformacoesSeguroCarga(seguros)
                .ComInformacaoModal(infModal)
                .ComInformacaoCteSubstituicao(infoCteSub);
            return cteOs;
        }
    }
}
