/*
 * Holds one chart-of-accounts entry as a persisted entity and turns it into a Registro0500Default
 * record. The full constructor sets activation, version and id through Ativar, assigns each field
 * and registers code and description for search. Criar gives an empty instance. Each Com* method
 * writes one value onto the current instance and then returns a fresh instance that Clone builds
 * from all current values, so calls can be chained from Criar.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PlanoContasContabeis
{
    using Core;
    using Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0;
    using Infrastructure.Crosscutting.Attribute;
    using Infrastructure.Crosscutting.Model.CodigosNaturezaPlanoContaContabil;
    using MongoDB.Bson;
    using System;

    [CollectionNameAttribute("PlanosContaContabil")]
    public class PlanoContaContabil : Entity
    {
        private string _codigo;
        private string _descricao;
        /// <summary>
        /// Set either through the constructor or, by integer code, through ComCodigoNatureza; it
        /// may be null, and Obter turns that into an empty reference string.
        /// </summary>
        private CodigoNatureza _codigoNatureza;
        private string _indicador;
        private int _nivel;
        private string _codigoPlanoContaReferenciado;
        private string _cnpj;

        /// <summary>
        /// Leaves every field at its default; within this class only Criar calls it.
        /// </summary>
        private PlanoContaContabil()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PlanoContaContabil(
            string codigo,
            string descricao,
            CodigoNatureza codigoNatureza,
            string indicador,
            int nivel,
            string codigoPlanoContaReferenciado,
            string cnpj,
            bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
        {
            // Ativar receives ativo, versao and id as passed, including their defaults when the
            // caller omits them.
            Ativar(ativo, versao, id);
            Codigo = codigo;
            Descricao = descricao;
            CodigoNatureza = codigoNatureza;
            Indicador = indicador;
            Nivel = nivel;
            CodigoPlanoContaReferenciado = codigoPlanoContaReferenciado;
            Cnpj = cnpj;
            // Runs after the assignments because it reads the backing fields; placed above them,
            // it would receive null. Only code and description are registered for search.
            AdicionarInformacaoPesquisa(_codigo);
            AdicionarInformacaoPesquisa(_descricao);
        }

        [UniqueProperty("Codigo")]
        public virtual string Codigo
        {
            get => _codigo;
            protected set => _codigo = value;
        }

        public virtual string Descricao
        {
            get => _descricao;
            protected set => _descricao = value;
        }

        public virtual CodigoNatureza CodigoNatureza
        {
            get => _codigoNatureza;
            protected set => _codigoNatureza = value;
        }

        public virtual string Indicador
        {
            get => _indicador;
            protected set => _indicador = value;
        }

        public virtual int Nivel
        {
            get => _nivel;
            protected set => _nivel = value;
        }

        public virtual string CodigoPlanoContaReferenciado
        {
            get => _codigoPlanoContaReferenciado;
            protected set => _codigoPlanoContaReferenciado = value;
        }

        public virtual string Cnpj
        {
            get => _cnpj;
            protected set => _cnpj = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Registro0500Default Obter()
        {
            // Arguments follow the Registro0500Default constructor order rather than the field
            // order. A null CodigoNatureza yields an empty reference instead of a null access.
            return new Registro0500Default(
                Versao,
                CodigoNatureza?.Referencia ?? "",
                Indicador,
                Nivel,
                Codigo,
                Descricao,
                CodigoPlanoContaReferenciado,
                Cnpj);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static PlanoContaContabil Criar()
        {
            return new PlanoContaContabil();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private PlanoContaContabil Clone()
        {
            // Copies Ativo, Versao and Id as well as the data fields, so the copy keeps the
            // entity's identity; because it goes through the public constructor, Ativar and the
            // search registration run again for the copy.
            return new PlanoContaContabil(
            Codigo,
            Descricao,
            this.CodigoNatureza,
            Indicador,
            Nivel,
            CodigoPlanoContaReferenciado,
            Cnpj,
            Ativo,
            Versao,
            Id);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PlanoContaContabil ComCodigo(string codigo)
        {
            // The setter changes this instance before cloning, so both the receiver and the
            // returned object carry the new code; the other Com* methods follow the same pattern.
            Codigo = codigo;
            return Clone();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PlanoContaContabil ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Clone();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PlanoContaContabil ComCodigoNatureza(int codigoNatureza)
        {
            // Writes the backing field directly with the nature found by its integer code; Obter
            // later reads its Referencia.
            _codigoNatureza = CodigosNaturezaPlanoContaContabil.ObterPorCodigo(codigoNatureza);
            return Clone();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PlanoContaContabil ComIndicador(string indicador)
        {
            Indicador = indicador;
            return Clone();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PlanoContaContabil ComNivel(int nivel)
        {
            Nivel = nivel;
            return Clone();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PlanoContaContabil ComCodigoPlanoContaReferenciado(string codigoPlanoContaReferenciado)
        {
            CodigoPlanoContaReferenciado = codigoPlanoContaReferenciado;
            return Clone();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PlanoContaContabil ComCnpj(string cnpj)
        {
            Cnpj = cnpj;
            return Clone();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PlanoContaContabil ComAtivo(bool ativo)
        {
            Ativo = ativo;
            return Clone();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PlanoContaContabil ComVersao(TimeSpan versao)
        {
            Versao = versao;
            return Clone();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PlanoContaContabil ComId(string id)
        {
            // The string is converted by HelperObjectId.TryParseReferencia before cloning, and
            // Clone passes the resulting Id on to Ativar in the constructor.
            Id = HelperObjectId.TryParseReferencia(id);
            return Clone();
        }
    }
}
