/*
 * Defines a salesperson as a Colaborador that adds an internal code and a subsidized-only
 * commission flag. The code can be changed later through SetarCodigoInterno. The flag has only a
 * protected setter, so only this type or a subclass can change it.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Metas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores
{
    public class Vendedor : Colaborador
    {
        #region Atributos

        private long codigoInterno;
        private bool somenteComissaoSubsidiada;

        #endregion

        #region Propriedades

        public virtual long CodigoInterno { get => codigoInterno; protected set => codigoInterno = value; }
        public virtual bool SomenteComissaoSubsidiada { get => somenteComissaoSubsidiada; protected set => somenteComissaoSubsidiada = value; }

        #endregion

        #region Métodos
        public virtual void SetarCodigoInterno(long codigoInterno)
        {
            this.CodigoInterno = codigoInterno;
        }

        #endregion

        #region Structure

        /// <summary>
        /// This is the only constructor, so both added fields start at their defaults, 0 and false.
        /// </summary>
        public Vendedor() : base()
        {

        }

        #endregion
    }
}
