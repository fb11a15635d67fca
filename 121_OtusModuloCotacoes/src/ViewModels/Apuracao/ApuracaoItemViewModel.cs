/*
 * Wraps one evaluation record of a quotation item for display. The constructor copies description,
 * quantity and unit from the matching item and builds the competitors from the participants'
 * proposals. It then projects the DTO's cost, price and decision fields into notifying properties.
 * DefinirVencedor writes a manual choice into the DTO and projects again. AtualizarDto copies the
 * editable decision fields back before the DTO is handed on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Cotacoes.ViewModels.Apuracao
{
    public class ApuracaoItemViewModel : ViewModelDtoBase<ApuracaoItemDto>
    {
        public ApuracaoItemViewModel()
        { }

        public ApuracaoItemViewModel(ApuracaoItemDto dto, ItemCotacaoDto item, IEnumerable<ParticipanteCotacaoDto> participantes)
            : base(dto)
        {
            DescricaoItem = item == null ? string.Empty : item.Descricao;
            Quantidade = item == null ? 0 : item.Quantidade;
            UnidadeMedida = item == null ? string.Empty : item.UnidadeMedida;
            Concorrentes = new Lista<ConcorrenteApuracaoViewModel>();

            // Concorrentes must be filled before ProjectedAsViewModel, because NomeVencedor is
            // resolved by searching it. A null item leaves it empty and gives zero quantity.
            MontarConcorrentes(item, participantes.ToListEmptyWhenNull());
            ProjectedAsViewModel();
        }

        public string DescricaoItem
        { get; private set; }

        public decimal Quantidade
        { get; private set; }

        public string UnidadeMedida
        { get; private set; }

        public Lista<ConcorrenteApuracaoViewModel> Concorrentes
        { get; private set; }

        public string NomeVencedor
        {
            get { return GetProperty(() => NomeVencedor); }
            set { SetProperty(() => NomeVencedor, value); }
        }

        public decimal CustoComparavel
        {
            get { return GetProperty(() => CustoComparavel); }
            set { SetProperty(() => CustoComparavel, value); }
        }

        public decimal PrecoUnitario
        {
            get { return GetProperty(() => PrecoUnitario); }
            set { SetProperty(() => PrecoUnitario, value); }
        }

        public bool DecisaoManual
        {
            get { return GetProperty(() => DecisaoManual); }
            set { SetProperty(() => DecisaoManual, value); }
        }

        public string JustificativaDecisao
        {
            get { return GetProperty(() => JustificativaDecisao); }
            set { SetProperty(() => JustificativaDecisao, value); }
        }

        public bool PossuiVencedor
        {
            get { return Dto.PossuiVencedor; }
        }

        /// <summary>
        /// Comparable cost times quantity; for example, 12.50 × 4 = 50.00.
        /// </summary>
        public decimal TotalDoItem
        {
            get { return CustoComparavel * Quantidade; }
        }

        /// <summary>
        /// Joins every nonzero installment as "Descricao: value" with four decimals, separated by "
        /// +  ". For example, Preço 10, Frete 0.5 and Desconto 0 give "Preço: 10.0000  +  Frete:
        /// 0.5000", with digits in the current culture. It is empty when Parcelas is null.
        /// </summary>
        public string MemoriaCalculo
        {
            get
            {
                if (!Dto.Parcelas.IsNull())
                    return string.Join("  +  ", Dto.Parcelas.Where(x => x.Valor != 0).Select(x => string.Format("{0}: {1:N4}", x.Descricao, x.Valor)));

                return string.Empty;
            }
        }

        /// <summary>
        /// An automatic decision shows the DTO's reason. A manual one shows the fixed prefix, and
        /// Trim removes the trailing space when the justification is null or empty.
        /// </summary>
        public string MotivoEscolha
        {
            get
            {
                if (!DecisaoManual)
                    return Dto.MotivoEscolha.ToStringEmptyWhenNull();

                return string.Format("Escolha manual do comprador. {0}", JustificativaDecisao).Trim();
            }
        }

        /// <summary>
        /// MotivoEscolha is computed from DecisaoManual and JustificativaDecisao, not stored, so
        /// its change is raised explicitly after they are set.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            CustoComparavel = Dto.CustoComparavel;
            PrecoUnitario = Dto.PrecoUnitario;
            DecisaoManual = Dto.DecisaoManual;
            JustificativaDecisao = Dto.JustificativaDecisao;
            NomeVencedor = ObterNomeConcorrente(Dto.ParticipanteVencedorReferencia);
            RaisePropertyChanged(() => MotivoEscolha);
        }

        /// <summary>
        /// A null competitor changes nothing. Otherwise unit price and comparable cost both take
        /// the competitor's unit price, the item is flagged as manually decided with a winner, and
        /// reprojection refreshes the bound properties and the winner's name.
        /// </summary>
        public void DefinirVencedor(ConcorrenteApuracaoViewModel concorrente, string justificativa)
        {
            if (concorrente == null)
                return;

            Dto.ParticipanteVencedorReferencia = concorrente.ParticipanteReferencia;
            Dto.PrecoUnitario = concorrente.PrecoUnitario;
            Dto.CustoComparavel = concorrente.PrecoUnitario;
            Dto.DecisaoManual = true;
            Dto.JustificativaDecisao = justificativa;
            Dto.PossuiVencedor = true;
            ProjectedAsViewModel();
        }

        /// <summary>
        /// Only the manual-decision fields are copied back, because DefinirVencedor already writes
        /// the winner and prices straight into the DTO. It returns the wrapped instance itself.
        /// </summary>
        public ApuracaoItemDto AtualizarDto()
        {
            Dto.DecisaoManual = DecisaoManual;
            Dto.JustificativaDecisao = JustificativaDecisao;
            return Dto;
        }

        /// <summary>
        /// Only participants that responded and have a response are considered. For each, the first
        /// proposal in the current response whose item reference equals this item's id is used, and
        /// only if it is available.
        /// </summary>
        private void MontarConcorrentes(ItemCotacaoDto item, IEnumerable<ParticipanteCotacaoDto> participantes)
        {
            if (item == null)
                return;

            foreach (ParticipanteCotacaoDto participante in participantes.Where(x => x.Respondeu && x.PossuiResposta))
            {
                PropostaItemDto proposta = participante.RespostaCorrente.Propostas.FirstOrDefault(x => x.ItemCotacaoReferencia == item.Id);

                if (proposta != null && proposta.Disponivel)
                    Concorrentes.Adicionar(new ConcorrenteApuracaoViewModel(participante, proposta));
            }
        }

        /// <summary>
        /// Returns empty when no competitor carries the given reference.
        /// </summary>
        private string ObterNomeConcorrente(string participanteReferencia)
        {
            ConcorrenteApuracaoViewModel concorrente = Concorrentes.Itens.FirstOrDefault(x => x.ParticipanteReferencia == participanteReferencia);
            return concorrente != null ? concorrente.Nome : string.Empty;
        }
    }

    /// <summary>
    /// Read-only snapshot of one participant's proposal for a single item, offered as a selectable
    /// competitor.
    /// </summary>
    public class ConcorrenteApuracaoViewModel
    {
        public ConcorrenteApuracaoViewModel(ParticipanteCotacaoDto participante, PropostaItemDto proposta)
        {
            ParticipanteReferencia = participante.Id;
            Nome = participante.Fornecedor.Nome;
            PrecoUnitario = proposta.PrecoUnitario;
            MarcaOfertada = proposta.MarcaOfertada;
            // A proposal deadline of zero or less falls back to the response-level deadline; for
            // example, 0 and 15 give 15.
            PrazoEntregaDias = proposta.PrazoEntregaDias > 0 ? proposta.PrazoEntregaDias : participante.RespostaCorrente.PrazoEntregaDias;
        }

        public string ParticipanteReferencia
        { get; private set; }

        public string Nome
        { get; private set; }

        public decimal PrecoUnitario
        { get; private set; }

        public string MarcaOfertada
        { get; private set; }

        public int PrazoEntregaDias
        { get; private set; }

        /// <summary>
        /// Name and unit price, with the price in the current culture's currency format.
        /// </summary>
        public string ToText
        {
            get { return string.Format("{0} - {1:C}", Nome, PrecoUnitario); }
        }
    }
}
