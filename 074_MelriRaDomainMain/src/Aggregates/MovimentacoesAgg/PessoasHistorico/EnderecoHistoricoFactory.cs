/*
 * Collects address values one at a time and then builds an EnderecoHistorico from them. Each Setar
 * method writes one private field and returns the same factory instance, so calls can be written
 * as a chain ending in Criar. Fields never set are still null when Criar runs. State survives
 * Criar, so a reused factory carries earlier values into the next address.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico
{
    public class EnderecoHistoricoFactory
    {
        #region Métodos

        /// <summary>
        /// Returning this lets the caller chain further Setar calls; every setter below follows the
        /// same pattern.
        /// </summary>
        public virtual EnderecoHistoricoFactory SetarLogradouro(string logradouro)
        {
            this.logradouro = logradouro;
            return this;
        }

        public virtual EnderecoHistoricoFactory SetarBairro(string bairro)
        {
            this.bairro = bairro;
            return this;
        }

        public virtual EnderecoHistoricoFactory SetarMunicipio(Municipio municipio)
        {
            this.municipio = municipio;
            return this;
        }

        public virtual EnderecoHistoricoFactory SetarCEP(string cep)
        {
            this.cep = cep;
            return this;
        }

        public virtual EnderecoHistoricoFactory SetarComplemento(string complemento)
        {
            this.complemento = complemento;
            return this;
        }

        public virtual EnderecoHistoricoFactory SetarNumero(string numero)
        {
            this.numero = numero;
            return this;
        }

        public virtual EnderecoHistoricoFactory SetarCodigoPostal(string codigoPostal)
        {
            this.codigoPostal = codigoPostal;
            return this;
        }

        public virtual EnderecoHistoricoFactory SetarPais(Pais pais)
        {
            this.pais = pais;
            return this;
        }

        public virtual EnderecoHistoricoFactory SetarCnpjRecebedor(string cnpjRecebedor)
        {
            this.cnpjRecebedor = cnpjRecebedor;
            return this;
        }

        public virtual EnderecoHistoricoFactory SetarIeRecebedor(string ieRecebedor)
        {
            this.ieRecebedor = ieRecebedor;
            return this;
        }

        #endregion Métodos

        #region Características
        /// <summary>
        /// These fields live only until Criar copies them into a new EnderecoHistorico; none of
        /// them is checked or cleared.
        /// </summary>
        private String bairro;

        private String cep;

        private String complemento;

        private String logradouro;

        private Municipio municipio;

        private String numero;

        private String codigoPostal;

        private Pais pais;

        private String cnpjRecebedor;

        private String ieRecebedor;

        #endregion Características



        /// <summary>
        /// Arguments follow the EnderecoHistorico constructor's order (bairro, cep, complemento,
        /// logradouro, municipio, numero, codigoPostal, pais, cnpjRecebedor, ieRecebedor). Swapping
        /// two string arguments here would still compile but store values in the wrong properties.
        /// Each call returns a new instance.
        /// </summary>
        public virtual EnderecoHistorico Criar()
        {
            return new EnderecoHistorico(bairro, cep, complemento, logradouro,
                                  municipio, numero, codigoPostal, pais, cnpjRecebedor, ieRecebedor);
        }
    }
}
