/*
 * Builds an IncidenciaEncargoSocial fluently, keeping the description until Criar passes it on
 * with the base factory's state.
 */
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.IncidenciasEncargoSocial
{
    public class IncidenciaEncargoSocialFactory : FactoryEntityBase<IncidenciaEncargoSocialFactory>
    {
        private string _Descricao;

        #region [ Métodos ]

        public virtual IncidenciaEncargoSocialFactory SetarDescricao(string descricao)
        {
            _Descricao = descricao;
            return this;
        }
        /// <summary>
        /// Criar combines the stored description with Ativo, Versao and Id from the base factory.
        /// If SetarDescricao was never called, the constructor receives null as the description.
        /// </summary>
        public virtual IncidenciaEncargoSocial Criar()
        {
            return new IncidenciaEncargoSocial(_Descricao, Ativo, Versao, Id);
        }

        #endregion [ Métodos ]
    }
}
