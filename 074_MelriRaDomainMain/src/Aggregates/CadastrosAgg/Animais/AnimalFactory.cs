/*
 * Fluent builder for Animal. Each Setar or Adicionar call overwrites one pending field and returns
 * the same factory. Criar hands every field, plus Ativo, Versao and Id inherited from
 * FactoryEntityBase, to the Animal constructor in one call. No value is checked here. Fields never
 * set are passed as their defaults: null references, false flags, DateTime.MinValue dates and the
 * zero value of GeneroAnimal.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.EspeciesAnimais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RacasAnimais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
    public class AnimalFactory : FactoryEntityBase<AnimalFactory>
    {
        private string _nome;
        /// <summary>
        /// The caller's array reference is stored, not a copy, so changes made to that array before
        /// Criar show up in what Criar passes on.
        /// </summary>
        private byte[] _imagem;
        private Pessoa _pessoa;
        private string _telefone;
        private DateTime _dataNascimento;
        private string _microchip;
        private string _observacao;
        private EspecieAnimal _especieAnimal;
        private RacaAnimal _racaAnimal;
        private GeneroAnimal _sexo;
        /// <summary>
        /// Defaults to false, so the animal is passed as not alive unless SetarVivo(true) is
        /// called.
        /// </summary>
        private bool _vivo;
        private bool _castrado;
        private IEnumerable<Pesagem> _pesagens;
        private IEnumerable<Vacinacao> _vacinacoes;
        private IEnumerable<Consulta> _consultas;
        private IEnumerable<Receituario> _receituarios;
        private IEnumerable<Impresso> _impressos;
        private IEnumerable<ICampoPersonalizado> _campoPersonalizado;
        /// <summary>
        /// The edit flag and the edit date are set through two overloads of SetarEdicao and stay
        /// independent of each other.
        /// </summary>
        private bool _edicao;
        private DateTime _dataEdicao;

        public virtual AnimalFactory SetarNome(string nome)
        {
            _nome = nome;

            return this;
        }

        public virtual AnimalFactory SetarImagem(byte[] imagem)
        {
            _imagem = imagem;

            return this;
        }

        public virtual AnimalFactory SetarPessoa(Pessoa pessoa)
        {
            _pessoa = pessoa;

            return this;
        }

        public virtual AnimalFactory SetarTelefone(string telefone)
        {
            _telefone = telefone;

            return this;
        }

        public virtual AnimalFactory SetarDataNascimento(DateTime dataNascimento)
        {
            _dataNascimento = dataNascimento;

            return this;
        }

        public virtual AnimalFactory SetarMicrochip(string microchip)
        {
            _microchip = microchip;

            return this;
        }

        public virtual AnimalFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;

            return this;
        }

        public virtual AnimalFactory SetarEspecieAnimal(EspecieAnimal especieAnimal)
        {
            _especieAnimal = especieAnimal;

            return this;
        }

        public virtual AnimalFactory SetarRacaAnimal(RacaAnimal racaAnimal)
        {
            _racaAnimal = racaAnimal;

            return this;
        }

        public virtual AnimalFactory SetarSexo(GeneroAnimal sexo)
        {
            _sexo = sexo;

            return this;
        }

        public virtual AnimalFactory SetarVivo(bool vivo)
        {
            _vivo = vivo;

            return this;
        }

        public virtual AnimalFactory SetarCastrado(bool castrado)
        {
            _castrado = castrado;

            return this;
        }

        /// <summary>
        /// Replaces any earlier sequence rather than appending, so a second call discards the
        /// first; the other Adicionar methods behave the same way.
        /// </summary>
        public virtual AnimalFactory AdicionarPesagens(IEnumerable<Pesagem> pesagens)
        {
            _pesagens = pesagens;

            return this;
        }

        public virtual AnimalFactory AdicionarVacinacoes(IEnumerable<Vacinacao> vacinacoes)
        {
            _vacinacoes = vacinacoes;

            return this;
        }

        public virtual AnimalFactory AdicionarConsultas(IEnumerable<Consulta> consultas)
        {
            _consultas = consultas;

            return this;
        }

        public virtual AnimalFactory AdicionarReceituarios(IEnumerable<Receituario> receituarios)
        {
            _receituarios = receituarios;

            return this;
        }

        public virtual AnimalFactory AdicionarImpressos(IEnumerable<Impresso> impressos)
        {
            _impressos = impressos;

            return this;
        }

        public virtual AnimalFactory SetarCampoPersonalizado(IEnumerable<ICampoPersonalizado> campoPersonalizado)
        {
            _campoPersonalizado = campoPersonalizado;

            return this;
        }

        public virtual AnimalFactory SetarEdicao(bool edicao)
        {
            _edicao = edicao;

            return this;
        }

        /// <summary>
        /// This overload sets only the edit date; the edit flag keeps whatever the bool overload
        /// last set, false by default.
        /// </summary>
        public virtual AnimalFactory SetarEdicao(DateTime dataEdicao)
        {
            _dataEdicao = dataEdicao;

            return this;
        }

        /// <summary>
        /// Argument order follows the Animal constructor, not field order: the edit flag and date
        /// come before the custom fields, and the inherited Ativo, Versao and Id go last.
        /// </summary>
        public virtual Animal Criar()
        {
            return new Animal(_nome, _imagem, _pessoa, _telefone, _dataNascimento, _microchip, _observacao, _especieAnimal, _racaAnimal, _sexo, _vivo, _castrado, _pesagens, _vacinacoes, _consultas, _receituarios, _impressos, _edicao, _dataEdicao, _campoPersonalizado, Ativo, Versao, Id);
        }
    }
}
