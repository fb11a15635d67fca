/*
 * Holds a customer record with separate delivery and billing address fields, the date of the last
 * sale, the seller, credit limit, price table, foreign id and a dictionary of custom field values.
 * Pessoa.SetarCliente reads this object: it checks EnderecoEntregaValido and
 * EnderecoCobrancaValido and copies the matching EnderecoBase only when the check passes. It also
 * hands InformacoesCamposPersonalizados to Pessoa.GerarInformacaoCampoPersonalizado. The address
 * properties hold no state of their own and are recomputed from the flat fields on each read.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;
using System;
using System.Collections.Generic;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas
{
    public class Cliente : PessoaBase, IClienteBase
    {
        public DateTime Ultima_Venda { get; set; }
        public string Vendedor { get; set; }
        public string Endereco_Entrega { get; set; }
        public string Complemento_Entrega { get; set; }
        public string Cidade_Entrega { get; set; }
        public string Cep_Entrega { get; set; }
        public string Uf_Entrega { get; set; }
        public string Pais_Entrega { get; set; }
        public string Telefone_Entrega { get; set; }
        public string Fax_Entrega { get; set; }
        public string Endereco_Cobranca { get; set; }
        public string Complemento_Cobranca { get; set; }
        public string Cidade_Cobranca { get; set; }
        public string Cep_Cobranca { get; set; }
        public string Uf_Cobranca { get; set; }
        public string Pais_Cobranca { get; set; }
        public string Telefone_Cobranca { get; set; }
        public string Fax_Cobranca { get; set; }
        public double Limite_Credito { get; set; }
        public string Numero_Entrega { get; set; }
        public string Numero_Cobranca { get; set; }
        public string Bairro_Entrega { get; set; }
        public string Bairro_Cobranca { get; set; }
        public string Tab_Preco { get; set; }
        /// <summary>
        /// Pessoa.ValidarTipoPessoa checks Id_Estrangeiro on its Cliente, a ClienteBase built from
        /// this object. A non-empty value makes the person Estrangeiro unless a Contabilista role
        /// is present.
        /// </summary>
        public string Id_Estrangeiro { get; set; }

        /// <summary>
        /// Keyed by CampoPersonalizado.Campo. Pessoa skips the whole dictionary when it is null or
        /// empty, and skips single entries whose value is null or turns into an empty string.
        /// </summary>
        public IDictionary<string, object> InformacoesCamposPersonalizados { get; set; }


        /// <summary>
        /// Needs Cep, Endereco, Numero, Bairro, Cidade and Uf all non-empty; Complemento, Pais,
        /// Telefone and Fax are not checked. For example, a billing address that has every field
        /// except Numero is invalid, so Pessoa leaves its EnderecoCobranca unset.
        /// </summary>
        public bool EnderecoCobrancaValido => Cep_Cobranca.IsNotNullOrEmpty() &&
                                                 Endereco_Cobranca.IsNotNullOrEmpty() &&
                                                 Numero_Cobranca.IsNotNullOrEmpty() &&
                                                 Bairro_Cobranca.IsNotNullOrEmpty() &&
                                                 Cidade_Cobranca.IsNotNullOrEmpty() &&
                                                 Uf_Cobranca.IsNotNullOrEmpty();

        /// <summary>
        /// Uses the same six required fields as EnderecoCobrancaValido, applied to the delivery
        /// fields.
        /// </summary>
        public bool EnderecoEntregaValido => Cep_Entrega.IsNotNullOrEmpty() &&
                                                Endereco_Entrega.IsNotNullOrEmpty() &&
                                                Numero_Entrega.IsNotNullOrEmpty() &&
                                                Bairro_Entrega.IsNotNullOrEmpty() &&
                                                Cidade_Entrega.IsNotNullOrEmpty() &&
                                                Uf_Entrega.IsNotNullOrEmpty();

        /// <summary>
        /// Builds a new EnderecoBase on every read. The constructor takes the fields in the order
        /// Cep, Endereco, Numero, Bairro, Cidade, Complemento, Pais, Uf, so this order must be kept
        /// if the constructor changes.
        /// </summary>
        public EnderecoBase EnderecoCobranca => new EnderecoBase(Cep_Cobranca,
                                                                 Endereco_Cobranca,
                                                                 Numero_Cobranca,
                                                                 Bairro_Cobranca,
                                                                 Cidade_Cobranca,
                                                                 Complemento_Cobranca,
                                                                 Pais_Cobranca,
                                                                 Uf_Cobranca);

        /// <summary>
        /// Uses the same argument order as EnderecoCobranca, with the delivery fields.
        /// </summary>
        public EnderecoBase EnderecoEntrega => new EnderecoBase(Cep_Entrega,
                                                                    Endereco_Entrega,
                                                                    Numero_Entrega,
                                                                    Bairro_Entrega,
                                                                    Cidade_Entrega,
                                                                    Complemento_Entrega,
                                                                    Pais_Entrega,
                                                                    Uf_Entrega);
    }


}
