using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
    /// <summary>
    /// Define um conjunto de permissões para ser atribuído a um ou mais Usuarios do sistema.
    /// </summary>
    [CollectionName("Perfis")]
    public class Perfil : Entity, IHybridObject
    {
        #region Construtores

        /// <summary>
        /// Cria uma nova instância dessa classe.
        /// </summary>
        /// <param name="descricao">Descrição do perfil.</param>
        /// <param name="restricoes">Lista de restrições.</param>
        /// <param name="ativo"></param>
        /// <param name="versao"></param>
        /// <param name="id"></param>
        public Perfil(
            string descricao,
            IEnumerable<IRestricao> restricoes,
            Boolean ativo = true,
            TimeSpan versao = new TimeSpan(),
            ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            // A null list becomes empty and then fails the Any check below, so at least one
            // restriction is required.
            var restricoesValue = restricoes.ToListEmptyWhenNull();
            AssertionConcern.AssertArgumentLength(descricao, 1, Int32.MaxValue,
                String.Format(Resources.Messages.exception_NaoPodeSerNulo, "descricao", GetType().Name));
            AssertionConcern.AssertArgumentTrue(restricoesValue.Any(),
                String.Format(Resources.Messages.exception_Invalido, "restricoes", GetType().Name));

            Descricao = descricao;
            // Each word of the description, split on white space, is registered as search
            // information.
            AdicionarInformacaoPesquisa(Descricao.Split());

            Cliente = new List<Restricao>();
            foreach (var restricao in restricoesValue)
            {
                // Entries that are not Restricao become null here, since the as cast yields null
                // instead of throwing.
                Cliente.Add(restricao as Restricao);
            }

            // Servidor stays null unless some restriction has at least one IDireitoServidor right,
            // so readers of Servidor must handle null.
            foreach (var restricao in restricoesValue)
            {
                var lstDireitosServidor = restricao.Direitos.OfType<IDireitoServidor>().Select(d => d as IDireito).ToList();
                if (!lstDireitosServidor.Any()) continue;
                if (Servidor == null) Servidor = new List<Restricao>();
                // Each server restriction keeps the module code but carries only the server
                // rights; a module with no server rights gets no entry.
                var r = FluentFactory<RestricaoFactory>.Init().SetarModulo(restricao.Modulo.Codigo)
                                                        .AdicionarDireitos(lstDireitosServidor)
                                                        .Criar();
                Servidor.Add(r);
            }
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Retorna ou define a descrição do perfil
        /// </summary>
        public virtual String Descricao { get; protected set; }

        /// <summary>
        /// Retorna ou define as restrições que são necessárias no cliente para o perfil
        /// </summary>
        public virtual IList<Restricao> Cliente { get; protected set; }

        /// <summary>
        /// Retorna ou define as restrições que são necessárias no servidor para o perfil
        /// </summary>
        public virtual IList<Restricao> Servidor { get; protected set; }

        /// <summary>
        /// Retorna a quantidade total de restrições do cliente e do servidor
        /// </summary>
        public virtual int InformacaoIsValid
        {
            // Throws when Servidor is null, which happens when no restriction had server rights.
            get { return Cliente.Count + Servidor.Count; }
        }

        /// <summary>
        /// Retorna se o perfil pode ser editado
        /// </summary>
        public virtual Boolean Editavel
        {
            // Profiles of type PerfilAdministrador or its subtypes cannot be edited.
            get { return !this.Is<PerfilAdministrador>(); }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Informa se determinado direito do Cliente possui restricção.
        /// </summary>
        /// <param name="modulo">Modulo associado ao Direito.</param>
        /// <param name="direito">Direito sendo solicitado.</param>
        /// <returns>True caso exista restição para ser utilizado, do contrário false.</returns>
        public virtual Boolean TestarRestricaoCliente(Modulo modulo, IDireito direito)
        {
            // Only the first restriction for the module is checked, so rights in a later duplicate
            // entry for that module are ignored.
            var restricao = Cliente.FirstOrDefault(x => x.Modulo?.Codigo == modulo.Codigo);
            // Returns false when the module has no restriction, and true only when the right's
            // Codigo appears in it.
            return restricao?.Direitos.Any(x => x.Codigo == direito.Codigo) == true;
        }

        /// <summary>
        /// Adiciona restrições apenas nas versões de processos
        /// </summary>
        /// <param name="restricoes"></param>
        public virtual void AdicionarRestricaoVersaoProcessos(IEnumerable<Restricao> restricoes)
        {
            foreach (var restricao in restricoes)
            {
                Cliente.Add(restricao);
                // The same instance is added to both lists, and Servidor must already exist or
                // this throws.
                Servidor.Add(restricao);
            }
        }

        /// <summary>
        /// Adiciona uma restrição ao perfil.
        /// </summary>
        /// <param name="restricoes"></param>
        /// <returns></returns>
        public virtual Perfil AdicionarRestricoes(IEnumerable<IRestricao> restricoes)
        {
            var restricoesValue = restricoes.ToListEmptyWhenNull();
            // Empty or null input returns this same instance unchanged.
            if (!restricoesValue.Any()) return this;

            var restricoesValueFinal = new List<IRestricao>();
            foreach (var restricaoCliente in Cliente)
            {
                // Only modules already in Cliente are considered, so incoming restrictions for
                // other modules are dropped.
                var restricao = restricoesValue.FirstOrDefault(x => x.Modulo.Codigo == restricaoCliente.Modulo.Codigo);
                if (restricao == null) restricoesValueFinal.Add(restricaoCliente);
                else
                {
                    // Rights are merged by Codigo: existing ones stay first, and new codes are
                    // appended only once, so a duplicate code is kept one time.
                    var direitos = new List<IDireito>(restricaoCliente.Direitos);
                    foreach (var direito in restricao.Direitos)
                    {
                        if (!direitos.Any(x => x.Codigo == direito.Codigo)) direitos.Add(direito);
                    }

                    restricoesValueFinal.Add(FluentFactory<RestricaoFactory>.Init().SetarModulo(restricaoCliente.Modulo.Codigo).AdicionarDireitos(direitos).Criar());
                }
            }
            // Returns a new Perfil with the same Id, Versao and Ativo instead of changing this
            // one, so callers must use the returned instance. Servidor is rebuilt from the merged
            // client restrictions.
            var retorno = new Perfil(Descricao, restricoesValueFinal, Ativo, Versao, Id);

            return retorno;

        }

        #endregion

        #region Construtores para Persistência

        /// <summary>
        /// Construtor utilizado apenas pelo mongodb.
        /// </summary>
        public Perfil()
        {
        }

        #endregion
    }
    
    /// <summary>
    /// Marcador do tipo de perfil.
    /// </summary>
    public class PerfilAdministrador : Perfil
    {
        /// <summary>
        /// Cria uma nova instância dessa classe.
        /// </summary>
        /// <param name="restricoes">Lista de restrições.</param>
        /// <param name="ativo"></param>
        /// <param name="versao"></param>
        /// <param name="id"></param>
        public PerfilAdministrador(
            IEnumerable<IRestricao> restricoes,
            Boolean ativo = true,
            TimeSpan versao = new TimeSpan(),
            ObjectId id = new ObjectId())
            : base("Administrador", restricoes, ativo, versao, id)
        {
            
        }

        /// <summary>
        /// Construtor utilizado apenas pelo mongodb.
        /// </summary>
        public PerfilAdministrador()
        {
        }
    }

    public class PerfilAdministradorFactory : FactoryEntityBase<PerfilAdministradorFactory>
    {
        private List<IRestricao> _restricoes;

        /// <summary>
        /// Adiciona uma restrição ao perfil.
        /// </summary>
        /// <param name="restricoes"></param>
        public virtual PerfilAdministradorFactory AdicionarRestricoes(IEnumerable<IRestricao> restricoes)
        {
            var restricoesValue = restricoes.ToListEmptyWhenNull();
            // Empty or null input leaves any earlier list in place; otherwise the earlier list is
            // replaced, not extended.
            if (!restricoesValue.Any()) return this;

            _restricoes = restricoesValue;

            return this;
        }

        public virtual PerfilAdministrador Criar()
        {
            // If AdicionarRestricoes never received a non-empty list, _restricoes is null and the
            // Perfil constructor rejects it.
            return new PerfilAdministrador(_restricoes, Ativo, Versao, Id);
        }
    }
}
