/*
 * Collects the fields of a Scanntech promotion through fluent Setar methods and then produces a
 * PromocaoScanntech in Criar. Unlike the Com methods of Detalhe, Item and Produto, each Setar
 * method changes this factory and returns the same instance, so a chain builds up state in one
 * object. Criar passes the collected values together with Ativo, Versao and Id, which come from
 * the FactoryEntityBase base class and are not set here. Calling Criar again after more Setar
 * calls builds another promotion from the current values.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum.Scanntech;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Scanntech
{
    public class PromocaoScanntechFactory : FactoryEntityBase<PromocaoScanntechFactory>
    {
        public virtual PromocaoScanntechFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            EmpresaReferencia = empresaReferencia;

            return this;
        }

        public virtual PromocaoScanntechFactory SetarIdScanntech(string idScanntech)
        {
            IdScanntech = idScanntech;

            return this;
        }

        public virtual PromocaoScanntechFactory SetarTitulo(string titulo)
        {
            Titulo = titulo;

            return this;
        }

        public virtual PromocaoScanntechFactory SetarDescricao(string descricao)
        {
            Descricao = descricao;

            return this;
        }

        public virtual PromocaoScanntechFactory SetarTipo(TipoPromocao tipo)
        {
            Tipo = tipo;

            return this;
        }

        /// <summary>
        /// The Detalhe reference is stored as given, so later Com calls on that same instance also
        /// change what this factory hands to Criar.
        /// </summary>
        public virtual PromocaoScanntechFactory SetarDetalhe(Detalhe detalhe)
        {
            Detalhe = detalhe;

            return this;
        }

        public virtual PromocaoScanntechFactory SetarAutor(Autor autor)
        {
            Autor = autor;

            return this;
        }

        public virtual PromocaoScanntechFactory SetarDataVigenciaInicial(DateTime dataVigenciaInicial)
        {
            DataVigenciaInicial = dataVigenciaInicial;

            return this;
        }

        public virtual PromocaoScanntechFactory SetarDataVigenciaFinal(DateTime dataVigenciaFinal)
        {
            DataVigenciaFinal = dataVigenciaFinal;

            return this;
        }

        public virtual PromocaoScanntechFactory SetarLimite(int limite)
        {
            Limite = limite;

            return this;
        }

        public virtual PromocaoScanntechFactory SetarSomentePessoaCadastrada(bool somentePessoaCadastrada)
        {
            SomentePessoaCadastrada = somentePessoaCadastrada;

            return this;
        }

        public virtual PromocaoScanntechFactory SetarAtivadaSomenteNaLeituraDeTicket(bool ativadaSomenteNaLeituraDeTicket)
        {
            AtivadaSomenteNaLeituraDeTicket = ativadaSomenteNaLeituraDeTicket;

            return this;
        }

        /// <summary>
        /// No value is checked before construction. Any field never set reaches the constructor
        /// with its default: null for the strings, Detalhe and Autor, DateTime.MinValue for the
        /// dates, 0 for Limite and false for both flags.
        /// </summary>
        public virtual PromocaoScanntech Criar()
        {
            return new PromocaoScanntech(
                EmpresaReferencia,
                IdScanntech,
                Titulo,
                Descricao,
                Tipo,
                Detalhe,
                Autor,
                DataVigenciaInicial,
                DataVigenciaFinal,
                Limite,
                SomentePessoaCadastrada,
                AtivadaSomenteNaLeituraDeTicket,
                Ativo,
                Versao,
                Id);
        }

        /// <summary>
        /// These private backing properties can only be set through the Setar methods and are read
        /// only by Criar.
        /// </summary>
        private ObjectId EmpresaReferencia { get; set; }

        private string IdScanntech { get; set; }

        private string Titulo { get; set; }

        private string Descricao { get; set; }

        private TipoPromocao Tipo { get; set; }

        private Detalhe Detalhe { get; set; }

        private Autor Autor { get; set; }

        private DateTime DataVigenciaInicial { get; set; }

        private DateTime DataVigenciaFinal { get; set; }

        private int Limite { get; set; }

        private bool SomentePessoaCadastrada { get; set; }

        private bool AtivadaSomenteNaLeituraDeTicket { get; set; }
    }
}
