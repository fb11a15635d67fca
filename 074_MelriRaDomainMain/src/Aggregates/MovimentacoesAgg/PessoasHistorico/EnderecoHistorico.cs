/*
 * Holds a snapshot of an address inside a history record: street data, municipality, country, and
 * a receiver's CNPJ and IE. Values are set once through the constructor and read through virtual
 * properties with protected setters. The helper methods work out the UF abbreviation and the
 * country, falling back to an empty string, to "EX" or to the Pais property when no Municipio is
 * set.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico
{
    public class EnderecoHistorico
    {
        #region Construtores

        /// <summary>
        /// Stores every argument as given, with no validation or trimming, so null or empty values
        /// pass straight into the properties; EnderecoHistoricoFactory.Criar calls it with the
        /// values gathered by its setters.
        /// </summary>
        public EnderecoHistorico(string bairro, string cep, string complemento, string logradouro,
                          Municipio municipio, string numero, string codigoPostal, Pais pais, string cnpjRecebedor, string ieRecebedor)
        {
            Bairro = bairro;
            Cep = cep;
            Complemento = complemento;
            Logradouro = logradouro;
            Municipio = municipio;
            Numero = numero;
            CodigoPostal = codigoPostal;
            Pais = pais;
            CnpjRecebedor = cnpjRecebedor;
            IeRecebedor = ieRecebedor;
        }

        #endregion Construtores

        #region Atributos
        public virtual string Numero { get; protected set; }

        public virtual string Logradouro { get; protected set; }

        public virtual string Bairro { get; protected set; }

        public virtual string Cep { get; protected set; }

        public virtual string Complemento { get; protected set; }

        public virtual string CodigoPostal { get; protected set; }

        public virtual Municipio Municipio { get; protected set; }

        public virtual Pais Pais { get; protected set; }

        public virtual string CnpjRecebedor { get; protected set; }

        public virtual string IeRecebedor { get; protected set; }

        /// <summary>
        ///     Obtém a sigla da UF a partir do Municipio de endereço. Se o município for null, o método
        ///     retorna String.Empty para não disparar NullReferentException.
        /// </summary>
        /// <returns></returns>
        public virtual string ObterSiglaUf() => Municipio?.Uf?.Sigla ?? String.Empty;

        /// <summary>
        /// With a Municipio present, returns its UF abbreviation, or an empty string when Uf or
        /// Sigla is null; only a null Municipio yields "EX".
        /// </summary>
        public virtual string ObterSiglaUfComExterior()
        {
            return HelperObject.IsNotNull(this.Municipio) ? this.Municipio?.Uf?.Sigla ?? String.Empty : "EX";
        }

        /// <summary>
        /// The Municipio's country takes precedence over the Pais property whenever a Municipio is
        /// set; Pais is read only when Municipio is null.
        /// </summary>
        public virtual Pais ObterPais() => HelperObject.IsNotNull(this.Municipio) ? this.Municipio.Uf.Pais : this.Pais;

        #endregion Atributos
        /// <summary>
        /// Leaves every property null.
        /// </summary>
        public EnderecoHistorico()
        {

        }



    }
}
