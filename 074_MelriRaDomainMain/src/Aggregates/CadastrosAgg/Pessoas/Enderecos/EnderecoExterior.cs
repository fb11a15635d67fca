/*
 * Extends the base address with a required country and an optional postal code, and appends both
 * to the one-line text.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos
{
    public class EnderecoExterior : Endereco
    {
        #region Constructors

        public EnderecoExterior(string logradouro, string numero, string complemento, string bairro, Pais pais, string codigoPostal) : base(logradouro, numero, complemento, bairro)
        {
            // The base constructor's checks run first, so an empty street is reported before a
            // null country.
            AssertionConcern.AssertArgumentNotNull(pais, Messages.exception_NaoPodeSerNulo);

            this.CodigoPostal = codigoPostal.IsEmptyUseNull();
            this.Pais = pais;
        }

        public EnderecoExterior()
        { }

        #endregion

        #region Auto Properties
        public virtual Pais Pais { get; protected set; }
        public virtual string CodigoPostal { get; protected set; }
        #endregion

        #region Properties
        public override string ToText
        {
            get
            {
                // With base text "Rua A, 10  Centro", code "1000" and a country named Portugal,
                // this gives "Rua A, 10  Centro - 1000 Portugal".
                return string.Format("{0} - {1} {2}", base.ToText, this.CodigoPostal, this.Pais.Nome);
            }
        }
        #endregion
    }
}
