/*
 * Collects the data of a prescription through chained setter calls and then builds a Receita from
 * it. Each Setar method, and AdicionarReceitaMedicamentos, stores its argument in a private field
 * and returns the same factory, so calls can come in any order before Criar. No setter validates
 * anything. Criar passes every field, plus the inherited Ativo, Versao and Id, to the Receita
 * constructor. Fields never set arrive there with their defaults: null for references and
 * DateTime.MinValue for dates.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Generos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs
{
    /// <summary>
    /// FactoryEntityBase gets this class as its type argument, and Criar reads Ativo, Versao and Id
    /// from it, since they are not declared here.
    /// </summary>
    public class ReceitaFactory : FactoryEntityBase<ReceitaFactory>
    {
        /// <summary>
        /// Each field keeps the last value set, so a reused factory carries every value from the
        /// previous Receita into the next unless it is overwritten.
        /// </summary>
        private string _notificacao;
        private TipoReceituario _tipoReceituario;
        private DateTime _dataPrescricao;
        private TipoUsoMedicamento _tipoUsoMedicamento;
        private string _movimentacaoRefencia;
        private string _movimentacaoDescricao;
        private DateTime _movimentacaoData;
        /// <summary>
        /// Stays null until AdicionarReceitaMedicamentos is called.
        /// </summary>
        private List<ReceitaMedicamento> _receitaMedicamentos;
        /// <summary>
        /// The Prescritor object and the separate reference and name below are passed to Receita
        /// independently; nothing here checks that they describe the same prescriber.
        /// </summary>
        private Prescritor _prescritor;
        private string _prescritorReferencia;
        private string _prescritorNome;
        private RG _clienteRg;
        private string _clienteReferencia;
        private string _clienteNome;
        private Genero _pacienteGenero;
        private string _pacienteReferencia;
        private string _pacienteNome;
        private string _pacienteCodigoInternacionalDoencas;
        private DateTime _pacienteDataNascimento;
        private string _empresaReferencia;
        private string _compradorCnpj;
        private SubdivisaoTipoReceituario _subdivisaoTipoReceituario;

        public virtual ReceitaFactory SetarNotificacao(string notificacao)
        {
            _notificacao = notificacao;

            // Returning this is what allows chains such as
            // SetarNotificacao(n).SetarTipoReceituario(t).Criar().
            return this;
        }

        public virtual ReceitaFactory SetarTipoReceituario(TipoReceituario tipoReceituario)
        {
            _tipoReceituario = tipoReceituario;

            return this;
        }

        public virtual ReceitaFactory SetarDataPrescricao(DateTime dataPrescricao)
        {
            _dataPrescricao = dataPrescricao;

            return this;
        }

        public virtual ReceitaFactory SetarTipoUsoMedicamento(TipoUsoMedicamento tipoUsoMedicamento)
        {
            _tipoUsoMedicamento = tipoUsoMedicamento;

            return this;
        }

        public virtual ReceitaFactory SetarMovimentacaoRefencia(string movimentacaoRefencia)
        {
            _movimentacaoRefencia = movimentacaoRefencia;

            return this;
        }

        public virtual ReceitaFactory SetarMovimentacaoDescricao(string movimentacaoDescricao)
        {
            _movimentacaoDescricao = movimentacaoDescricao;

            return this;
        }

        public virtual ReceitaFactory SetarMovimentacaoData(DateTime movimentacaoData)
        {
            _movimentacaoData = movimentacaoData;

            return this;
        }

        public virtual ReceitaFactory AdicionarReceitaMedicamentos(IEnumerable<ReceitaMedicamento> receitaMedicamentos)
        {
            // Assigns a new list on each call, so a second call replaces the earlier medicines
            // instead of adding to them.
            _receitaMedicamentos = receitaMedicamentos.ToListEmptyWhenNull();

            return this;
        }

        public virtual ReceitaFactory SetarPrescritor(Prescritor prescritor)
        {
            _prescritor = prescritor;

            return this;
        }

        public virtual ReceitaFactory SetarPrescritorReferencia(string prescritorReferencia)
        {
            _prescritorReferencia = prescritorReferencia;

            return this;
        }

        public virtual ReceitaFactory SetarPrescritorNome(string prescritorNome)
        {
            _prescritorNome = prescritorNome;

            return this;
        }

        public virtual ReceitaFactory SetarClienteRg(RG clienterRg)
        {
            _clienteRg = clienterRg;

            return this;
        }

        public virtual ReceitaFactory SetarClienteReferencia(string clienteReferencia)
        {
            _clienteReferencia = clienteReferencia;

            return this;
        }

        public virtual ReceitaFactory SetarClienteNome(string clienteNome)
        {
            _clienteNome = clienteNome;

            return this;
        }

        public virtual ReceitaFactory SetarPacienteGenero(Genero pacienteGenero)
        {
            _pacienteGenero = pacienteGenero;

            return this;
        }

        public virtual ReceitaFactory SetarPacienteReferencia(string pacienteReferencia)
        {
            _pacienteReferencia = pacienteReferencia;

            return this;
        }

        public virtual ReceitaFactory SetarPacienteNome(string pacienteNome)
        {
            _pacienteNome = pacienteNome;

            return this;
        }

        public virtual ReceitaFactory SetarPacienteCodigoInternacionalDoencas(string pacienteCodigoInternacionalDoencas)
        {
            _pacienteCodigoInternacionalDoencas = pacienteCodigoInternacionalDoencas;

            return this;
        }

        public virtual ReceitaFactory SetarPacienteDataNascimento(DateTime pacienteDataNascimento)
        {
            _pacienteDataNascimento = pacienteDataNascimento;

            return this;
        }

        public virtual ReceitaFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            _empresaReferencia = empresaReferencia;

            return this;
        }

        public virtual ReceitaFactory SetarCompradorCnpj(string compradorCnpj)
        {
            _compradorCnpj = compradorCnpj;

            return this;
        }

        public virtual ReceitaFactory SetarSubdivisaoTipoReceituario(SubdivisaoTipoReceituario subdivisaoTipoReceituario)
        {
            _subdivisaoTipoReceituario = subdivisaoTipoReceituario;

            return this;
        }

        /// <summary>
        /// Builds a new Receita from whatever the fields hold at call time; it can be called more
        /// than once, and each result receives the same list object held in _receitaMedicamentos.
        /// </summary>
        public virtual Receita Criar()
        {
            // Arguments are positional and many share the type string or DateTime, so they must
            // follow the exact order of the Receita constructor; swapping two of the same type
            // would still compile and put values in the wrong properties.
            return new Receita(
                _notificacao,
                _tipoReceituario,
                _dataPrescricao,
                _tipoUsoMedicamento,
                _movimentacaoRefencia,
                _movimentacaoDescricao,
                _movimentacaoData,
                _receitaMedicamentos,
                _prescritor,
                _prescritorReferencia,
                _prescritorNome,
                _clienteRg,
                _clienteReferencia,
                _clienteNome,
                _pacienteGenero,
                _pacienteReferencia,
                _pacienteNome,
                _pacienteCodigoInternacionalDoencas,
                _pacienteDataNascimento,
                _empresaReferencia,
                _compradorCnpj,
                _subdivisaoTipoReceituario,
                Ativo,
                Versao,
                Id);
        }
    }
}
