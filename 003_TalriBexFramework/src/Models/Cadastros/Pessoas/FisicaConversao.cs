/*
 * Collects the personal data of an individual being converted, such as names, birth date, gender,
 * birthplace and profession. It also holds the Frentista, Vendedor, Entregador, Tecnico and
 * Paciente role objects, each starting as a Null placeholder. SetarFisica fills the personal data
 * but skips empty strings and non-positive codes, so their defaults stay in place. The role
 * setters build objects from raw strings, turning codes into enums. ValidarPessoasFisicas checks
 * only the Frentista role, and only for individuals.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Services.Dados;
using System;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.Pessoas
{
    public class FisicaConversao
    {
        private readonly TipoCadastroPessoaConversao _tipoCadastro;

        public string Apelido { get; private set; } = string.Empty;
        public string Conjuge { get; private set; } = string.Empty;
        /// <summary>
        /// DateTime.MinValue is the value held until SetarDataNascimento runs.
        /// </summary>
        public DateTime DataNascimento { get; private set; } = DateTime.MinValue;
        public TipoGenero TipoGenero { get; private set; }
        public string NomePai { get; private set; } = string.Empty;
        public string NomeMae { get; private set; } = string.Empty;
        public Municipio Municipio { get; private set; } = new MunicipioNull();
        public Frentista Frentista { get; private set; } = new FrentistaNull();
        public Vendedor Vendedor { get; private set; } = new VendedorNull();
        /// <summary>
        /// Entregador, Paciente and Profissao have public setters, so outside code can replace them
        /// directly, unlike the other properties.
        /// </summary>
        public Entregador Entregador { get; set; } = new EntregadorNull();
        public Tecnico Tecnico { get; private set; } = new TecnicoNull();
        public Paciente Paciente { get; set; } = new PacienteNull();
        public Profissao Profissao { get; set; } = new ProfissaoNull();

        public FisicaConversao(TipoCadastroPessoaConversao tipoCadastroPessoaConversao)
        {
            _tipoCadastro = tipoCadastroPessoaConversao;
        }

        /// <summary>
        /// Returns without checking anything when the person is not an individual. Otherwise the
        /// Frentista object receives its mandatory flag and the roles by reference.
        /// </summary>
        public void ValidarPessoasFisicas(bool pessoaFisica,
                                            ref TipoCadastroPessoaConversao tipoCadastro)
        {
            if (!pessoaFisica)
            {
                return;
            }

            Frentista.ValidarFrentista(VerificaFrentistaObrigatorio, ref tipoCadastro);
        }

        public void SetarFisica(string apelido,
                                string conjuge,
                                DateTime? dataNascimento,
                                string tipoGenero,
                                string nomePai,
                                string nomeMae,
                                int municipioCodigoIbgeNaturalidade)
        {
            // Null or empty strings are skipped, so the property keeps its string.Empty default
            // instead of being overwritten.
            if (!string.IsNullOrEmpty(apelido))
            {
                SetarApelido(apelido);
            }

            if (!string.IsNullOrEmpty(conjuge))
            {
                SetarConjuge(conjuge);
            }

            // Date and gender are set on every call, even when their input is null or empty, so
            // these two are always overwritten.
            SetarDataNascimento(dataNascimento);
            SetarTipoGenero(tipoGenero);

            if (!string.IsNullOrEmpty(nomePai))
            {
                SetarNomePai(nomePai);
            }

            if (!string.IsNullOrEmpty(nomeMae))
            {
                SetarNomeMae(nomeMae);
            }

            // Codes of 0 or below leave Municipio as MunicipioNull; for example, 0 records no
            // birthplace.
            if (municipioCodigoIbgeNaturalidade > 0)
            {
                SetarNaturalidade(municipioCodigoIbgeNaturalidade);
            }
        }

        private void SetarApelido(string apelido)
        {
            Apelido = apelido.ToStringEmpty();
        }

        private void SetarConjuge(string conjuge)
        {
            Conjuge = conjuge.ToStringEmpty();
        }

        private void SetarDataNascimento(DateTime? dataNascimento)
        {
            DataNascimento = dataNascimento.ToDateTimeMinValue();
        }

        private void SetarTipoGenero(string tipoGenero)
        {
            // The string is parsed to TipoGenero, then ToDefaultEnum is given TipoGenero.Nenhum as
            // its fallback.
            var tipoGeneroPessoa = tipoGenero.StringToEnum<TipoGenero>();

            TipoGenero = tipoGeneroPessoa.ToDefaultEnum(TipoGenero.Nenhum);
        }

        private void SetarNomePai(string nomePai)
        {
            NomePai = nomePai.ToStringEmpty();
        }

        private void SetarNomeMae(string nomeMae)
        {
            NomeMae = nomeMae.ToStringEmpty();
        }

        private void SetarNaturalidade(int municipioCodigoIbge)
        {
            Municipio = new Municipio(municipioCodigoIbge);
        }
        
        public bool VerificaFrentistaObrigatorio => _tipoCadastro.Frentista;

        public void SetarFrentista(string codigo)
        {
            Frentista = new Frentista(codigo);
        }

        public bool VerificaTecnicoObrigatorio => _tipoCadastro.Tecnico;

        public void SetarTecnico(string tipoComissao, decimal? percentualComissao, string regiaoAtuacao, string baseCalculoComissao)
        {
            // The commission type and calculation base arrive as strings and are converted with
            // StringToEnum before the Tecnico is built.
            Tecnico = new Tecnico(tipoComissao.StringToEnum<TipoComissao>(), percentualComissao, regiaoAtuacao, baseCalculoComissao.StringToEnum<TipoBaseCalculoComissao>());
        }

        public bool VerificaVendedorObrigatorio => _tipoCadastro.Vendedor;

        public void SetarVendedor(long codigoInterno, string tipoComissao, decimal? percentualComissao, string regiaoAtuacao, string baseCalculoComissao)
        {
            // Same conversions as SetarTecnico, with the internal seller code passed first.
            Vendedor = new Vendedor(codigoInterno, tipoComissao.StringToEnum<TipoComissao>(), percentualComissao, regiaoAtuacao, baseCalculoComissao.StringToEnum<TipoBaseCalculoComissao>());
        }

        public bool VerificaEntregadorObrigatorio => _tipoCadastro.Entregador;

        public void SetarEntregador()
        {
            Entregador = new Entregador();
        }

        public bool VerificaPacienteObrigatorio => _tipoCadastro.Paciente;

        public void SetarPaciente()
        {
            Paciente = new Paciente();
        }

        public void SetarProfissao(int idProfissao)
        {
            // Ids of 0 or below leave Profissao as ProfissaoNull.
            if (idProfissao <= 0)
            {
                return;
            }

            // SingleOrDefault throws InvalidOperationException if the lookup holds more than one
            // entry and yields the default when it holds none, so Profissao can be built from a
            // default value.
            Profissao = new Profissao(InformacaoPropriedade.Profissoes[idProfissao].SingleOrDefault());
        }
    }
}
