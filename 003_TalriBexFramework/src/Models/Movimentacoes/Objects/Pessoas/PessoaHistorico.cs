/*
 * Holds a snapshot of the person on a movement. Each constructor loads a Pessoa, from
 * InformacaoPropriedade.Pessoas by id or, for the emitente, from the selected company, and sets
 * TipoPessoa from its flags. The id-only constructor marks that a new history must be created, the
 * two-argument one forces a natural person, and the full one also cleans the document. The address
 * starts as a null object until SetarEnderecoHistorico replaces it.
 */
using System.Linq;
using TalriBex.Database.Models;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas
{
    public class PessoaHistorico
    {
        public TipoPessoa TipoPessoa { get; private set; }
        public bool Emitente { get; }
        public Pessoa Pessoa { get; private set; }
        public string Nome { get; }
        public string Documento { get; }
        public string Ie { get; }
        public string Rg { get; }
        public string Suframa { get; }
        public TipoClassificacao Classificacao { get; }
        public TipoIndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidorFinal { get; }
        public TipoIndicadorIeDestinatario IndicadorIeDestinatario { get; }
        public string TelefonePrincipal { get; }
        public string EmailPrincipal { get; }
        /// <summary>
        /// Starts as the null-object variant so readers get an address object even if
        /// SetarEnderecoHistorico is never called.
        /// </summary>
        public EnderecoHistorico EnderecoHistorico { get; private set; } = new EnderecoHistoricoNull();
        /// <summary>
        /// Only the id-only constructor sets this to true; the other two leave it false.
        /// </summary>
        public bool DeveCriarNovoHistorico { get; }

        /// <summary>
        /// Fills only Pessoa and TipoPessoa; name, document and the other fields stay null or
        /// default.
        /// </summary>
        public PessoaHistorico(int idPessoa)
        {
            // SingleOrDefault throws if the stored sequence for this id holds more than one
            // person, and passes null to Pessoa when it holds none.
            Pessoa = new Pessoa(InformacaoPropriedade.Pessoas[idPessoa].SingleOrDefault());
            // The flags are tested in this order, so a person with several set takes the first
            // match; with none set the type falls back to Consumidor.
            if (Pessoa.Fisica)
                TipoPessoa = TipoPessoa.Fisica;
            else if (Pessoa.Juridica)
                TipoPessoa = TipoPessoa.Juridica;
            else if (Pessoa.Estrangeiro)
                TipoPessoa = TipoPessoa.Estrangeira;
            else
                TipoPessoa = TipoPessoa.Consumidor;
            DeveCriarNovoHistorico = true;
        }

        public PessoaHistorico(int idPessoa, string nome, TipoClassificacao classificacao)
        {
            Pessoa = new Pessoa(InformacaoPropriedade.Pessoas[idPessoa].SingleOrDefault());
            // TipoPessoa is forced to Fisica whatever the loaded person's flags say.
            TipoPessoa = TipoPessoa.Fisica;
            Nome = nome;
            Classificacao = classificacao;
        }

        public PessoaHistorico(int idPessoa, string nome, string documento, string rg, string ie, string suframa, TipoClassificacao classificacao, TipoIndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal, TipoIndicadorIeDestinatario indicadorIeDestinatario, string telefonePrincipal, string emailPrincipal, bool emitente)
        {
            // Runs first because it sets both Pessoa and TipoPessoa, which the remaining
            // assignments do not touch.
            SetarPessoa(idPessoa, emitente);
            Nome = nome;
            string documentoSoNumeros = documento.RetirarCaracterEspecial().RemoverLetras();
            // If any non-digit character survives the cleaning, the whole document is stored empty
            // and not partly cleaned; an empty cleaned string also passes All and stays empty.
            Documento = documentoSoNumeros.All(char.IsDigit) ? documentoSoNumeros : string.Empty;
            Rg = rg;
            Ie = ie;
            Suframa = suframa;
            Classificacao = classificacao;
            IndicadorOperacaoConsumidorFinal = indicadorOperacaoConsumidorFinal;
            IndicadorIeDestinatario = indicadorIeDestinatario;
            TelefonePrincipal = telefonePrincipal;
            EmailPrincipal = emailPrincipal;
            Emitente = emitente;
        }

        private void SetarPessoa(int idPessoa, bool emitente = false)
        {
            // For the emitente, idPessoa is ignored and a Pessoa is built from the selected
            // company's id and name with fixed flags; otherwise FirstOrDefault takes the first
            // stored match instead of requiring a single one.
            var pessoaObject = emitente ? new Pessoa(InformacaoPadrao.EmpresaSelecionada.Id.ToString(), InformacaoPadrao.EmpresaSelecionada.Nome, false, true, false) : new Pessoa(InformacaoPropriedade.Pessoas[idPessoa].FirstOrDefault());
            if (pessoaObject.Fisica)
                TipoPessoa = TipoPessoa.Fisica;
            else if (pessoaObject.Juridica)
                TipoPessoa = TipoPessoa.Juridica;
            else if (pessoaObject.Estrangeiro)
                TipoPessoa = TipoPessoa.Estrangeira;
            else
                TipoPessoa = TipoPessoa.Consumidor;
            // Pessoa is assigned only after TipoPessoa has been derived from the same object.
            Pessoa = pessoaObject;
        }

        public void SetarEnderecoHistorico(string numero, string logradouro, string bairro, string cep, string complemento, string codigoPostal, int codigoIbgeMunicipio, int codigoBacenPais)
        {
            // Replaces the null-object default; a later call overwrites the previous address.
            EnderecoHistorico = new EnderecoHistorico(numero, logradouro, bairro, cep, complemento, codigoPostal, codigoIbgeMunicipio, codigoBacenPais);
        }
    }
}
