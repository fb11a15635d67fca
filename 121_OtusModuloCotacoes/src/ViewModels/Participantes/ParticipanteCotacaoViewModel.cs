/*
 * Presents one quotation participant. ProjectedAsViewModel, run by the DTO constructor, copies
 * supplier and response data from a ParticipanteCotacaoDto into change-notifying properties.
 * Telefone, Recusou, Referencia and TokenAcesso read the DTO on each access instead. The flags
 * PossuiEmail, PossuiTelefone and Enviado are derived from these values, and the list view model
 * uses PossuiEmail to count suppliers without email.
 */
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using System;

namespace Otus.Modulo.Cotacoes.ViewModels.Participantes
{
    public class ParticipanteCotacaoViewModel : ViewModelDtoBase<ParticipanteCotacaoDto>
    {
        public ParticipanteCotacaoViewModel()
        {
        }

        public ParticipanteCotacaoViewModel(ParticipanteCotacaoDto dto)
            : base(dto)
        {
            ProjectedAsViewModel();
        }

        #region Propriedades

        public string Nome
        {
            get { return GetProperty(() => Nome); }
            set { SetProperty(() => Nome, value); }
        }

        public string Documento
        {
            get { return GetProperty(() => Documento); }
            set { SetProperty(() => Documento, value); }
        }

        public string Email
        {
            get { return GetProperty(() => Email); }
            set { SetProperty(() => Email, value); }
        }

        public string SiglaUf
        {
            get { return GetProperty(() => SiglaUf); }
            set { SetProperty(() => SiglaUf, value); }
        }

        public string DescricaoSituacao
        {
            get { return GetProperty(() => DescricaoSituacao); }
            set { SetProperty(() => DescricaoSituacao, value); }
        }

        public DateTime DataHoraEnvio
        {
            get { return GetProperty(() => DataHoraEnvio); }
            set { SetProperty(() => DataHoraEnvio, value); }
        }

        public DateTime DataHoraResposta
        {
            get { return GetProperty(() => DataHoraResposta); }
            set { SetProperty(() => DataHoraResposta, value); }
        }

        public bool Respondeu
        {
            get { return GetProperty(() => Respondeu); }
            set { SetProperty(() => Respondeu, value); }
        }

        public int QuantidadeRespostasSubstituidas
        {
            get { return GetProperty(() => QuantidadeRespostasSubstituidas); }
            set { SetProperty(() => QuantidadeRespostasSubstituidas, value); }
        }

        /// <summary>
        /// Whitespace-only text counts as no email, in line with QuantidadeSemEmail in the list.
        /// </summary>
        public bool PossuiEmail
        {
            get { return string.IsNullOrWhiteSpace(Email) == false; }
        }

        public string Telefone
        {
            // A participant without a Fornecedor reports an empty phone, so PossuiTelefone is
            // false.
            get { return Dto.Fornecedor != null ? Dto.Fornecedor.Telefone : string.Empty; }
        }

        public bool PossuiTelefone
        {
            get { return string.IsNullOrWhiteSpace(Telefone) == false; }
        }

        public bool Enviado
        {
            // The default DateTime means not sent yet; any other value, even a very early one,
            // counts as sent.
            get { return DataHoraEnvio != default(DateTime); }
        }

        public bool Recusou
        {
            // Read straight from the DTO's Situacao, so it is not part of the values copied by
            // ProjectedAsViewModel.
            get { return Dto.Situacao == SituacaoParticipanteCotacao.Recusa; }
        }

        public string Referencia
        {
            get { return Dto.Id; }
        }

        public string TokenAcesso
        {
            // Without a TokenAcesso object the value is an empty string, not null.
            get { return Dto.TokenAcesso != null ? Dto.TokenAcesso.Valor : string.Empty; }
        }

        public string DescricaoRespostasSubstituidas
        {
            get
            {
                // With 0 the result is empty, with 1 the singular text, and with 4 it is "4
                // respostas anteriores substituídas".
                if (QuantidadeRespostasSubstituidas > 0)
                {
                    return QuantidadeRespostasSubstituidas == 1
                        ? "1 resposta anterior substituída"
                        : string.Format("{0} respostas anteriores substituídas", QuantidadeRespostasSubstituidas);
                }

                return string.Empty;
            }
        }

        #endregion

        public override void ProjectedAsViewModel()
        {
            // These values are copied once. Later changes to the DTO do not show up here until
            // this method runs again.
            Nome = Dto.Fornecedor.Nome;
            Documento = Dto.Fornecedor.Documento;
            Email = Dto.Fornecedor.Email;
            SiglaUf = Dto.Fornecedor.SiglaUf;

            DescricaoSituacao = Dto.DescricaoSituacao;
            DataHoraEnvio = Dto.DataHoraEnvio;
            DataHoraResposta = Dto.DataHoraResposta;
            Respondeu = Dto.Respondeu;
            QuantidadeRespostasSubstituidas = Dto.QuantidadeRespostasSubstituidas;
        }
    }
}
