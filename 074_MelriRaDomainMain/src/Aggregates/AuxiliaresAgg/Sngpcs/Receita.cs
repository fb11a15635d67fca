/*
 * Holds a company's prescription record, with prescriber, client and patient data and the
 * medicines, and keeps search terms built from its text and date. The full constructor checks the
 * client RG, converts string references to ObjectId through HelperObjectId.TryParseReferencia,
 * assigns every property and then builds the search terms. RecriarInformacoesPesquisa can rebuild
 * those terms later. Setters are protected, so PreencherSubdivisaoTipoReceituario is the only
 * public way to change a property after construction.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Generos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs
{
	/// <summary>
	/// Tags the entity with the collection name Receitas.
	/// </summary>
	[CollectionName("Receitas")]
	public class Receita : Entity, IEntityEmpresa
	{
		#region Propriedades

		public virtual String ClienteNome { get; protected set; }
		public virtual ObjectId ClienteReferencia { get; protected set; }
		public virtual DateTime DataPrescricao { get; protected set; }
		public virtual DateTime MovimentacaoData { get; protected set; }
		public virtual String MovimentacaoDescricao { get; protected set; }
		public virtual ObjectId MovimentacaoReferencia { get; protected set; }
		public virtual String Notificacao { get; protected set; }
		public virtual String PacienteCodigoInternacionalDoencas { get; protected set; }
		public virtual DateTime PacienteDataNascimento { get; protected set; }
		public virtual Genero PacienteGenero { get; protected set; }
		public virtual String PacienteNome { get; protected set; }
		public virtual ObjectId PacienteReferencia { get; protected set; }
		public virtual Prescritor Prescritor { get; protected set; }
		public virtual String PrescritorNome { get; protected set; }
		public virtual ObjectId PrescritorReferencia { get; protected set; }
		public virtual IEnumerable<ReceitaMedicamento> ReceitaMedicamentos { get; protected set; }
		public virtual RG ClienteRg { get; protected set; }
		public virtual String CompradorCnpj { get; protected set; }
		public virtual TipoReceituario TipoReceituario { get; protected set; }
		public virtual TipoUsoMedicamento TipoUsoMedicamento { get; protected set; }
		public virtual ObjectId EmpresaReferencia { get; protected set; }
		public virtual SubdivisaoTipoReceituario SubdivisaoTipoReceituario { get; protected set; }

		#endregion

		#region Metodos

		/// <summary>
		/// Replaces only the subdivision and leaves the search terms as they are, since the
		/// subdivision is not among them.
		/// </summary>
		public virtual void PreencherSubdivisaoTipoReceituario(SubdivisaoTipoReceituario subdivisaoTipoReceituario)
		{
			this.SubdivisaoTipoReceituario = subdivisaoTipoReceituario;
		}

		#endregion

		#region Construtores

		/// <summary>
		/// Leaves every property at its default and adds no search terms, unlike the full
		/// constructor.
		/// </summary>
		public Receita()
		{
		}

		public Receita(
			String notificacao,
			TipoReceituario tipoReceituario,
			DateTime dataPrescricao,
			TipoUsoMedicamento tipoUsoMedicamento,
			String movimentacaoReferencia,
			String movimentacaoDescricao,
			DateTime movimentacaoData,
			IEnumerable<ReceitaMedicamento> receitaMedicamentos,
			Prescritor prescritor,
			String prescritorReferencia,
			String prescritorNome,
			RG clienteRg,
			String clienteReferencia,
			String clienteNome,
			Genero pacienteGenero,
			String pacienteReferencia,
			String pacienteNome,
			String pacienteCodigoInternacionalDoencas,
			DateTime pacienteDataNascimento,
			String empresaReferencia,
			String compradorCnpj,
			SubdivisaoTipoReceituario subdivisaoTipoReceituario,
			Boolean ativo,
			TimeSpan versao = default(TimeSpan),
			ObjectId id = default(ObjectId))
			: base(ativo, versao, id)
		{
			// The condition is true only when an RG is given but its Uf is null or its
			// OrgaoEmissor is null, empty or whitespace. A null RG makes it false, so the RG is
			// optional but must be complete when present. The message names RG and the runtime
			// type.
			AssertionConcern.AssertArgumentFalse(
				HelperObject.IsNotNull(clienteRg)
				&& (HelperObject.IsNull(clienteRg.Uf)
				|| String.IsNullOrWhiteSpace(clienteRg.OrgaoEmissor)),
				string.Format(Messages.exception_NaoPodeSerNulo, "RG", this.GetType().Name)
			);

			this.Notificacao = notificacao;
			this.TipoReceituario = tipoReceituario;
			this.DataPrescricao = dataPrescricao;
			this.TipoUsoMedicamento = tipoUsoMedicamento;
			// Each string reference parameter becomes an ObjectId through the helper. The
			// Prescritor object and the prescriber's id string are stored separately, and nothing
			// here checks that they match.
			this.MovimentacaoReferencia = HelperObjectId.TryParseReferencia(movimentacaoReferencia);
			this.MovimentacaoDescricao = movimentacaoDescricao;
			this.MovimentacaoData = movimentacaoData;
			this.ReceitaMedicamentos = receitaMedicamentos;
			this.Prescritor = prescritor;
			this.PrescritorReferencia = HelperObjectId.TryParseReferencia(prescritorReferencia);
			this.PrescritorNome = prescritorNome;
			this.ClienteRg = clienteRg;
			this.ClienteReferencia = HelperObjectId.TryParseReferencia(clienteReferencia);
			this.ClienteNome = clienteNome;
			this.PacienteGenero = pacienteGenero;
			this.PacienteReferencia = HelperObjectId.TryParseReferencia(pacienteReferencia);
			this.PacienteNome = pacienteNome;
			this.PacienteCodigoInternacionalDoencas = pacienteCodigoInternacionalDoencas;
			this.PacienteDataNascimento = pacienteDataNascimento;
			this.EmpresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
			this.CompradorCnpj = compradorCnpj;
			this.SubdivisaoTipoReceituario = subdivisaoTipoReceituario;

			// Runs last so that the search terms read the values just assigned. Moved above the
			// assignments, it would find the names still null.
			AdicionarInformacoesPesquisa();
		}

		#endregion

		#region Métodos

		/// <summary>
		/// Notificacao is added as one term and the prescription date as an eight-digit
		/// day-month-year string. Each name and the movement description are split on whitespace
		/// into separate words, so a three-word name gives three terms. PrescritorNome,
		/// ClienteNome, PacienteNome and MovimentacaoDescricao must be non-null, because Split is
		/// called on each.
		/// </summary>
		protected virtual void AdicionarInformacoesPesquisa()
		{
			this.AdicionarInformacaoPesquisa(this.Notificacao);
			this.AdicionarInformacaoPesquisa(this.DataPrescricao.ToString("ddMMyyyy"));
			this.AdicionarInformacaoPesquisa(this.PrescritorNome.Split());
			this.AdicionarInformacaoPesquisa(this.ClienteNome.Split());
			this.AdicionarInformacaoPesquisa(this.PacienteNome.Split());
			this.AdicionarInformacaoPesquisa(this.MovimentacaoDescricao.Split());
		}

		/// <summary>
		/// Clears the current terms before adding them again, so the rebuild does not stack a
		/// second set on top of the first. Returns the same instance so calls can be chained.
		/// </summary>
		public virtual Receita RecriarInformacoesPesquisa()
		{
			this.LimparInformacoesPesquisa();
			this.AdicionarInformacoesPesquisa();
			return this;
		}

		#endregion
	}
}
