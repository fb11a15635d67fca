/*
 * Holds the service-order data for an auxiliary sales document: when the item was received, the
 * kind of service, the technician and the objects handled. Each Setar or Adicionar call fills one
 * part, and AdicionarObjeto appends one entry per call.
 */
using System;
using System.Collections.Generic;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.Framework.Models.Movimentacoes.Objects.Objetos;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas;

namespace TalriBex.Framework.Models.Movimentacoes
{
    public class DocumentoAuxiliarVendaOrdemServicoConversao : DocumentoAuxiliarVendaBaseConversao
    {
        public DateTime DataHoraRecebimento { get; private set; }
        public TipoAtendimento Atendimento { get; private set; }
        /// <summary>
        /// Starts as a null-object technician, so the property is not null before SetarTecnico
        /// runs.
        /// </summary>
        public PessoaHistorico Tecnico { get; private set; } = new PessoaHistoricoNull();
        public IList<ObjetoMovimentacao> Objetos { get; }

        public DocumentoAuxiliarVendaOrdemServicoConversao()
        {
            Objetos = new List<ObjetoMovimentacao>();
        }

        public void SetarDocumentoAuxiliarVendaOrdemServico(DateTime dataHoraRecebimento, string atendimento)
        {
            DataHoraRecebimento = dataHoraRecebimento;
            // The text is parsed into the TipoAtendimento enum through the StringToEnum helper.
            Atendimento = atendimento.StringToEnum<TipoAtendimento>();
        }

        public void SetarTecnico(int idTecnico, string nome, string classificacao)
        {
            // An id of zero or less leaves the current technician in place, which by default is
            // the null object.
            if (idTecnico > 0)
            {
                Tecnico = new PessoaHistorico(idTecnico, nome, classificacao.StringToEnum<TipoClassificacao>());
            }
        }

        /// <summary>
        /// Each call adds a new entry, even for an idObjeto already in the list.
        /// </summary>
        public void AdicionarObjeto(DateTime dataFinalGarantia, string defeito, string diagnostico, int idObjeto)
        {
            var objetoMovimentacao = new ObjetoMovimentacao(dataFinalGarantia, defeito, diagnostico, idObjeto);
            
            Objetos.Add(objetoMovimentacao);
        }
    }
}
