using MelriRa.Infrastructure.Crosscutting.ExtensionMethods;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Collections.Generic;
using System;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Tools;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos
{
    /// <summary>
    /// The two compound indexes lead with the user or the company and then the start time. Changing
    /// the stored names of these properties would break these index definitions and the per-user
    /// and per-company date queries they support.
    /// </summary>
    [CollectionName("Agendamentos")]
    [CompoundIndex("UsuarioReferencia_1_DataHoraInicial_1", new [] { "UsuarioReferencia", "DataHoraInicial" })]
    [CompoundIndex("EmpresaReferencia_1_DataHoraInicial_1", new[] { "EmpresaReferencia", "DataHoraInicial" })]
    public class Agendamento : EntityBase, IEntityEmpresa
    {
        #region Construtores
        
        /// <summary>
        /// Construtor privado para uso exclusivo do framework
        /// em processos como serialização, I/O e afins.
        /// Evite sua utilização.
        /// </summary>
        private Agendamento()
        {
            // The private constructor skips every assertion, so an instance from Criar or
            // deserialization can hold empty references until Build is called.
            SaveDependenciesRefs(this);
        }

        /// <summary>
        /// Construtor que facilita a criação de uma nova instância
        /// de Agendamento.
        /// </summary>
        /// <param name="empresaReferencia"></param>
        /// <param name="usuarioReferencia"></param>
        /// <param name="usuarioNome"></param>
        /// <param name="dataHoraInicial"></param>
        /// <param name="dataHoraFinal"></param>
        /// <param name="pessoaReferencia"></param>
        /// <param name="animalReferencia"></param>
        /// <param name="pessoaNome"></param>
        /// <param name="animalNome"></param>
        /// <param name="telefone"></param>
        /// <param name="posVendaMovimentacaoReferencia"></param>
        /// <param name="assunto"></param>
        /// <param name="observacao"></param>
        /// <param name="label"></param>
        /// <param name="id"></param>
		public Agendamento(ObjectId empresaReferencia, ObjectId usuarioReferencia, string usuarioNome, DateTime dataHoraInicial, DateTime dataHoraFinal, ObjectId pessoaReferencia, ObjectId animalReferencia, string pessoaNome, string animalNome, string telefone, ObjectId posVendaMovimentacaoReferencia, string assunto, string observacao, int label, int status, bool cancelado, ObjectId movimentacaoReferencia, bool notificar, int minutosParaNotificar, DateTime dataHoraNotificar, long davOsGerado, string vendedorNome, IEnumerable<HistoricoRecorrencia> recorrencias, ObjectId serieReferencia, int seriePosicao, int serieTotal, ObjectId id = new ObjectId())
			:base(id)
        {
			
			// The parameterized constructor checks only the company, the user and the user name.
			// The customer, the animal, the dates, and the order of start and end are accepted as
			// given, so an end before the start or an empty PessoaReferencia passes.
			AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), String.Format(Messages.exception_Invalido, "EmpresaReferencia", GetType().Name));
			AssertionConcern.AssertArgumentFalse(usuarioReferencia.IsDefaultOrEmpty(), String.Format(Messages.exception_Invalido, "UsuarioReferencia", GetType().Name));
			// A null or empty UsuarioNome fails this check, with a minimum length of 1.
			// Whitespace-only names are outside what this shown check rejects.
			AssertionConcern.AssertArgumentLength(usuarioNome, 1, Int32.MaxValue, String.Format(Messages.exception_Invalido, "UsuarioNome", GetType().Name));
			
			EmpresaReferencia = empresaReferencia;
            UsuarioReferencia = usuarioReferencia;
            UsuarioNome = usuarioNome;
            DataHoraInicial = dataHoraInicial;
            DataHoraFinal = dataHoraFinal;
            PessoaReferencia = pessoaReferencia;
            AnimalReferencia = animalReferencia;
            PosVendaMovimentacaoReferencia = posVendaMovimentacaoReferencia;
            PessoaNome = pessoaNome;
            AnimalNome = animalNome;
            Telefone = telefone;
            Assunto = assunto;
            Observacao = observacao;
            Label = label;
            Status = status;
            Cancelado = cancelado;
            MovimentacaoReferencia = movimentacaoReferencia;
            Notificar = notificar;
            MinutosParaNotificar = minutosParaNotificar;
            // DataHoraNotificar is stored independently of DataHoraInicial and
            // MinutosParaNotificar. Nothing here derives it from them; for a 10:00 start with 30
            // minutes, the caller must supply 09:30 itself.
            DataHoraNotificar = dataHoraNotificar;
            DavOsGerado = davOsGerado;
            VendedorNome = vendedorNome;
            // The sequence is stored as given, with no copy and no null check. Later changes to a
            // mutable source collection show through this property.
            Recorrencias = recorrencias;
            SerieReferencia = serieReferencia;
            // SeriePosicao and SerieTotal are not checked against each other, so a position above
            // the total or a zero total is accepted.
            SeriePosicao = seriePosicao;
            SerieTotal = serieTotal;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Identificador da Empresa atual.
        /// </summary>
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        
        /// <summary>
        /// Identificação da Referência
        /// </summary>
        public virtual ObjectId UsuarioReferencia { get; protected set; }
        
        /// <summary>
        /// Usuário responsável pelo agendamento
        /// </summary>
        public virtual string UsuarioNome { get; protected set; }
        
        /// <summary>
        /// Data de hora inicial do agendamento
        /// </summary>
        public virtual DateTime DataHoraInicial { get; protected set; }
        
        /// <summary>
        /// Data de hora final do agendamento
        /// </summary>
        public virtual DateTime DataHoraFinal { get; protected set; }
        
        /// <summary>
        /// Cliente do agendamento (deve ser do tipo pessoa cliente)
        /// </summary>
        [Index] public virtual ObjectId PessoaReferencia { get; protected set; }
        
        /// <summary>
        /// Animal do agendamento
        /// </summary>
        public virtual ObjectId AnimalReferencia { get; protected set; }
        
        /// <summary>
        /// Nome de identificação do Cliente
        /// </summary>
        public virtual string PessoaNome { get; protected set; }
        
        /// <summary>
        /// Nome de identificação do animal
        /// </summary>
        public virtual string AnimalNome { get; protected set; }
        
        /// <summary>
        /// Telefone de contato
        /// </summary>
        public virtual string Telefone { get; protected set; }
        
        /// <summary>
        /// Movimentacao de posvenda (caso tenha sido gerado a partir desta)
        /// </summary>
        public virtual ObjectId PosVendaMovimentacaoReferencia { get; protected set; }
        
        /// <summary>
        /// Assunto do agendamento
        /// </summary>
        public virtual string Assunto { get; protected set; }
        
        /// <summary>
        /// Observação do agendamento
        /// </summary>
        public virtual string Observacao { get; protected set; }
        
        /// <summary>
        /// Label ou etiqueta do agendamento
        /// </summary>
        public virtual int Label { get; protected set; }
		
		/// <summary>
		/// Status do Agendamento
		/// </summary>
		public virtual int Status { get; protected set; }

        /// <summary>
        /// Cancelado?
        /// </summary>
        public virtual bool Cancelado { get; protected set; }

        /// <summary>
        /// Movimentação gerada a partir deste agendamento
        /// </summary>
        public virtual ObjectId MovimentacaoReferencia { get; protected set; }

        /// <summary>
        /// Agendamento com notificação
        /// </summary>
        public virtual bool Notificar { get; protected set; }

        /// <summary>
        /// Minutos antes do agendamento para notificar o agendamento
        /// </summary>
        public virtual int MinutosParaNotificar { get; protected set; }

        /// <summary>
        /// Data e Hora para o agendamento ser notificado
        /// </summary>
        [Index] public virtual DateTime DataHoraNotificar { get; protected set; }

        /// <summary>
        /// Numero de controle usado no envio de SMS do Cellit
        /// </summary>
        public virtual long DavOsGerado { get; protected set; }

        /// <summary>
        /// Nome do responsavel (vendedor)
        /// </summary>
        public virtual string VendedorNome { get; protected set; }

        /// <summary>
        ///     Recorrencias definidas no agendamento
        /// </summary>
        public virtual IEnumerable<HistoricoRecorrencia> Recorrencias { get; protected set; }

        /// <summary>
        /// Identificação da serie da referência
        /// </summary>
        [Index]
        public virtual ObjectId SerieReferencia { get; protected set; }

        /// <summary>
        ///     Posição da referencia atual na serie.
        /// </summary>
        public virtual int SeriePosicao { get; protected set; }

        /// <summary>
        ///     Total de membros da serie a que faz parte.
        /// </summary>
        public virtual int SerieTotal { get; protected set; }


        #endregion

        #region Métodos

        /// <summary>
        /// Método static para facilitar a criação de uma nova
        /// instância.
        /// </summary>
        /// <returns></returns>
        public static Agendamento Criar()
        {
            // This returns an unvalidated instance meant to be filled through the Com... methods
            // and then passed through Build before use.
            return new Agendamento();
        }

        /// <summary>
        /// Método utilizado para avaliar se a instância foi
        /// instanciada e atribuida de forma correta.
        /// </summary>
        /// <returns></returns>
        public virtual Agendamento Build()
        {
			// Build never returns this instance. It runs every value through the public
			// constructor, which applies the three assertions, and returns a new object carrying
			// the same Id. A failed assertion stops the build, and the partially filled source
			// object is left as it was.
			var builded = new Agendamento(
				EmpresaReferencia,
				UsuarioReferencia,
                UsuarioNome,
                DataHoraInicial,
                DataHoraFinal,
                PessoaReferencia,
                AnimalReferencia,
                PessoaNome,
                AnimalNome,
                Telefone,
                PosVendaMovimentacaoReferencia,
                Assunto,
                Observacao,
                Label,
                Status,
                Cancelado,
                MovimentacaoReferencia,
                Notificar,
                MinutosParaNotificar,
                DataHoraNotificar,
                DavOsGerado,
                VendedorNome,
                Recorrencias,
                SerieReferencia,
                SeriePosicao,
                SerieTotal,
                Id

            ); 
            return builded;
        }
		
		/// <summary>
        /// Atribui valor na propriedade EmpresaReferencia
        /// </summary>
        public virtual Agendamento ComEmpresaReferencia(string empresaReferencia)
        {
            // The string is converted with TryParseReferencia rather than a strict parse. Any
            // invalid-input result here is caught later by the empty-reference assertion in Build,
            // not at this call.
            EmpresaReferencia = empresaReferencia.TryParseReferencia();
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade UsuarioReferencia
        /// </summary>
        public virtual Agendamento ComUsuarioReferencia(string usuarioReferencia)
        {
            // As with the company, an unusable user reference is only rejected when Build checks
            // it for being default or empty.
            UsuarioReferencia = usuarioReferencia.TryParseReferencia();
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade UsuarioNome
        /// </summary>
        public virtual Agendamento ComUsuarioNome(string usuarioNome)
        {
            UsuarioNome = usuarioNome;
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade DataHoraInicial
        /// </summary>
        public virtual Agendamento ComDataHoraInicial(DateTime dataHoraInicial)
        {
            // Garantir que todas as informações sobre data e hora sejam limpas de qualquer hora adicional.
            DataHoraInicial = new DateTime(dataHoraInicial.Year, dataHoraInicial.Month, dataHoraInicial.Day, dataHoraInicial.Hour, dataHoraInicial.Minute, 0);
            // Truncation to the minute also clears milliseconds and ticks, so 14:37:52.5 is stored
            // as 14:37:00. The result always has DateTimeKind.Unspecified, even when the input was
            // Utc or Local, because the component constructor drops the Kind.
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade DataHoraFinal
        /// </summary>
        public virtual Agendamento ComDataHoraFinal(DateTime dataHoraFinal)
        {
            // Garantir que todas as informações sobre data e hora sejam limpas de qualquer hora adicional.
            DataHoraFinal = new DateTime(dataHoraFinal.Year, dataHoraFinal.Month, dataHoraFinal.Day, dataHoraFinal.Hour, dataHoraFinal.Minute, 0);
            // The end time is truncated to the minute in the same way as the start time, and it
            // also loses its Kind. DataHoraNotificar is not truncated, so it can keep seconds that
            // the start and end times no longer have.
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade PessoaReferencia
        /// </summary>
        public virtual Agendamento ComPessoaReferencia(string pessoaReferencia)
        {
            // PessoaReferencia has no assertion anywhere in this class, so whatever
            // TryParseReferencia yields is stored and kept through Build.
            PessoaReferencia = pessoaReferencia.TryParseReferencia();
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade PessoaNome
        /// </summary>
        public virtual Agendamento ComPessoaNome(string pessoaNome)
        {
            PessoaNome = pessoaNome;
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade AnimalReferencia
        /// </summary>
        public virtual Agendamento ComAnimalReferencia(string animalReferencia)
        {
            AnimalReferencia = animalReferencia.TryParseReferencia();
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade AnimalNome
        /// </summary>
        public virtual Agendamento ComAnimalNome(string animalNome)
        {
            AnimalNome = animalNome;
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade Telefone
        /// </summary>
        public virtual Agendamento ComTelefone(string telefone)
        {
            Telefone = telefone;
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade PosVendaMovimentacaoReferencia
        /// </summary>
        public virtual Agendamento ComPosVendaMovimentacaoReferencia(string posVendaMovimentacaoReferencia)
        {
            PosVendaMovimentacaoReferencia = posVendaMovimentacaoReferencia.TryParseReferencia();
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade Assunto
        /// </summary>
        public virtual Agendamento ComAssunto(string assunto)
        {
            Assunto = assunto;
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade Observacao
        /// </summary>
        public virtual Agendamento ComObservacao(string observacao)
        {
            Observacao = observacao;
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade Label
        /// </summary>
        public virtual Agendamento ComLabel(int label)
        {
            Label = label;
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade Status
        /// </summary>
        public virtual Agendamento ComStatus(int status)
        {
            Status = status;
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade Id
        /// </summary>
        public virtual Agendamento ComId(string id)
        {
            // Build passes Id to the base constructor, so the value set here survives into the
            // built copy. When no Id is ever set, the constructor default of new ObjectId() is
            // used.
            Id = id.TryParseReferencia();
            return this;
        }

		/// <summary>
        /// Atribui valor na propriedade Cancelado
        /// </summary>
        public virtual Agendamento ComCancelado(bool cancelado)
        {
            Cancelado = cancelado;
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade MovimentacaoReferencia
        /// </summary>
        public virtual Agendamento ComMovimentacaoReferencia(string movimentacaoReferencia)
        {
            MovimentacaoReferencia = movimentacaoReferencia.TryParseReferencia();
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade Notificar
        /// </summary>
        public virtual Agendamento ComNotificar(bool notificar)
        {
            Notificar = notificar;
            return this;
        }

		/// <summary>
        /// Atribui valor na propriedade MinutosParaNotificar
        /// </summary>
        public virtual Agendamento ComMinutosParaNotificar(int minutosParaNotificar)
        {
            MinutosParaNotificar = minutosParaNotificar;
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade DataHoraNotificar
        /// </summary>
        public virtual Agendamento ComDataHoraNotificar(DateTime dataHoraNotificar)
        {
            // This value is indexed and stored exactly as given, without the minute truncation
            // that the start and end times get.
            DataHoraNotificar = dataHoraNotificar;
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade DavOsGerado
        /// </summary>
        public virtual Agendamento ComDavOsGerado(long davOsGerado)
        {
            DavOsGerado = davOsGerado;
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade VendedorNome
        /// </summary>
        public virtual Agendamento ComVendedorNome(string vendedorNome)
        {
            VendedorNome = vendedorNome;
            return this;
        }
		
		/// <summary>
        /// Atribui valor na propriedade Recorrencias
        /// </summary>
        public virtual Agendamento ComRecorrencias(IEnumerable<HistoricoRecorrencia> recorrencias)
        {
            Recorrencias = recorrencias;
            return this;
        }

        /// <summary>
        /// Define referencia da serie.
        /// </summary>
        /// <param name="serieReferencia"></param>
        /// <returns></returns>
        public virtual Agendamento ComSerieReferencia(string serieReferencia)
        {
            // The series reference carries a single-field index, so members of one series can be
            // looked up together. Its empty value is not rejected.
            SerieReferencia = serieReferencia.TryParseReferencia();
            return this;
        }

        /// <summary>
        /// Define posição dentro da serie.
        /// </summary>
        /// <param name="seriePosicao"></param>
        /// <returns></returns>
        public virtual Agendamento ComSeriePosicao(int seriePosicao)
        {
            SeriePosicao = seriePosicao;
            return this;
        }

        /// <summary>
        /// Define total de membros da serie.
        /// </summary>
        /// <param name="serieTotal"></param>
        /// <returns></returns>
        public virtual Agendamento ComSerieTotal(int serieTotal)
        {
            SerieTotal = serieTotal;
            return this;
        }

        #endregion

    }
}
