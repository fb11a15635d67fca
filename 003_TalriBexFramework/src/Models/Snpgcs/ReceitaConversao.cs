/*
 * Holds a prescription built from flat values. The two type strings are converted to enums, and
 * three people are resolved by id through the shared InformacaoPropriedade.Pessoas lookup.
 * Cliente, Paciente and Prescritor start as PessoaNull, and Movimentacao starts as
 * MovimentacaoNull, so reading them never gives null. Each person property is replaced only when
 * its lookup finds a match. SetarReceita is the entry point and must run before the other values
 * mean anything.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using TalriBex.Framework.Models.Enums.Sngpcs;
using TalriBex.Framework.Models.Snpgcs.Objects;
using TalriBex.Framework.Services.Dados;
using System;
using System.Linq;

namespace TalriBex.Framework.Models.Snpgcs
{
    public class ReceitaConversao
    {
        /// <summary>
        /// Copies the id, flag, notification, date and disease code as given. The two type strings
        /// go through StringToEnum, and the three person ids go to the private setters below.
        /// </summary>
        public void SetarReceita(int id, bool ativo, string notificacao, DateTime dataPrescricao, string codigoInternacionalDoencas
            ,string tipoReceituario, string tipoUsoMedicamento, int idMovimentacao, int idCliente, int idPaciente, int idPrescritor)
        {
            Id = id;
            Ativo = ativo;
            Notificacao = notificacao;
            DataPrescricao = dataPrescricao;
            CodigoInternacionalDoencas = codigoInternacionalDoencas;
            TipoReceituario = tipoReceituario.StringToEnum<TipoReceituario>();
            TipoUsoMedicamento = tipoUsoMedicamento.StringToEnum<TipoUsoMedicamento>();
            SetarCliente(idCliente);
            SetarPaciente(idPaciente);
            SetarPrescritor(idPrescritor);
        }

        private void SetarCliente(int idCliente)
        {
            // SingleOrDefault returns null when the id has no entry, which keeps the PessoaNull
            // default. More than one entry for the same id throws InvalidOperationException.
            var cliente = InformacaoPropriedade.Pessoas[idCliente].SingleOrDefault();

            if (cliente == null) return;
            Cliente = new Pessoa(cliente);
        }

        private void SetarPaciente(int idPaciente)
        {
            // Same lookup as for the client: a missing id keeps PessoaNull, and a duplicate id
            // throws.
            var paciente = InformacaoPropriedade.Pessoas[idPaciente].SingleOrDefault();

            if (paciente == null) return;
            Paciente = new Pessoa(paciente);
        }

        private void SetarPrescritor(int idPrescritor)
        {
            // Same lookup again, for the prescriber.
            var prescritor = InformacaoPropriedade.Pessoas[idPrescritor].SingleOrDefault();

            if (prescritor == null) return;
            Prescritor = new Pessoa(prescritor);
        }

        public int Id { get; private set; }

        public bool Ativo { get; private set; }

        public string Notificacao { get; private set; }

        public DateTime DataPrescricao { get; private set; }

        public string CodigoInternacionalDoencas { get; private set; }

        public TipoReceituario TipoReceituario { get; private set; }

        public TipoUsoMedicamento TipoUsoMedicamento { get; private set; }

        /// <summary>
        /// The public setter lets callers attach the movement after SetarReceita; the null-object
        /// default keeps it from being null.
        /// </summary>
        public Movimentacao Movimentacao { get; set; } = new MovimentacaoNull();

        public Pessoa Cliente { get; private set; } = new PessoaNull();

        public Pessoa Paciente { get; private set; } = new PessoaNull();

        public Pessoa Prescritor { get; private set; } = new PessoaNull();
    }
}
