/*
 * Builds the quotation edit form from a CotacaoDto by creating five sub view models on the form's
 * Dto and wrapping them as tabs. The callbacks passed in go only to the item, proposal and
 * apuração view models, and the form calls none of them itself. The main, items and suppliers tabs
 * are always added. The proposals and apuração tabs are added after them only when the quotation
 * is not in elaboration. The tabs are then handed to AdicionarProjetarAbas in that order.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using System.Collections.Generic;
using Otus.Modulo.Cotacoes.ViewModels.Abas;
using Otus.Modulo.Cotacoes.ViewModels.Apuracao;
using Otus.Modulo.Cotacoes.ViewModels.Itens;
using Otus.Modulo.Cotacoes.ViewModels.Participantes;
using Otus.Modulo.Cotacoes.ViewModels.Propostas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Cotacoes.ViewModels
{
    public class CotacaoFormulario : FormularioEntity<CotacaoDto>
    {
        /// <summary>
        /// Passes null for every callback, so the item, proposal and apuração view models are built
        /// with no actions to call.
        /// </summary>
        public CotacaoFormulario(CotacaoDto dto)
            : this(dto, null, null, null, null, null) { }

        public CotacaoFormulario(
            CotacaoDto dto,
            Action<string, RespostaCotacaoDto> registrarResposta,
            Action simularApuracao,
            Action<IEnumerable<ApuracaoItemDto>> apurar,
            Action<string, ProdutoServicoEmpresaDto, IEnumerable<GradeItemCotacaoDto>> vincularProduto,
            Action<ISelecaoCommandParameter> abrirGrade)
            : base(dto)
        {
            // The sub view models read Dto from the base rather than the dto argument.
            PrincipalViewModel = new CotacaoViewModel(Dto);
            ItensViewModel = new ListaItemCotacaoViewModel(Dto, vincularProduto, abrirGrade);
            ParticipantesViewModel = new ListaParticipanteCotacaoViewModel(Dto);
            PropostasViewModel = new LancamentoPropostaViewModel(Dto, registrarResposta);
            ApuracaoViewModel = new PainelApuracaoViewModel(Dto, simularApuracao, apurar);

            var abas = new List<IAbaViewModelBase>
            {
                new CotacaoPrincipalAbaViewModel(PrincipalViewModel),
                new CotacaoItensAbaViewModel(ItensViewModel),
                new CotacaoFornecedoresAbaViewModel(ParticipantesViewModel)
            };

            // A quotation in elaboration gets only the first three tabs. Otherwise the proposals
            // and apuração tabs follow them in this order.
            if(!EmElaboracao(Dto))
            {
                abas.Add(new CotacaoPropostasAbaViewModel(PropostasViewModel));
                abas.Add(new CotacaoApuracaoAbaViewModel(ApuracaoViewModel));
            }

            AdicionarProjetarAbas(abas.ToArray());
        }

        private static bool EmElaboracao(CotacaoDto dto)
        {
            // A null dto or a null Situacao counts the same as Codigo 1, so such a form also gets
            // only three tabs.
            return dto == null || dto.Situacao == null || dto.Situacao.Codigo == 1;
        }

        /// <summary>
        /// All five properties are set once in the constructor and are never reassigned afterwards.
        /// </summary>
        public CotacaoViewModel PrincipalViewModel { get; private set; }
        public ListaItemCotacaoViewModel ItensViewModel { get; private set; }
        public ListaParticipanteCotacaoViewModel ParticipantesViewModel { get; private set; }
        public LancamentoPropostaViewModel PropostasViewModel { get; private set; }
        public PainelApuracaoViewModel ApuracaoViewModel { get; private set; }
    }
}
