/*
 * Models a walk-in consumer as a Pessoa assembled fluently. Criar starts an empty instance, the
 * Com* methods set the name, a checked document, the address, the municipality and the wallet, and
 * Build finishes it. Build turns an EnderecoNacional given through ComEndereco into a Carteira
 * that holds only that address, and it always assigns a zeroed Cliente. PessoaProxy then flattens
 * the consumer into a proxy, taking contact data from Carteira when one exists and otherwise
 * building an address from Municipio and Endereco.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.Pessoas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public class Consumidor : Pessoa
    {
        public const string NomeConsumidor = "Cliente Consumidor";

        /// <summary>
        /// Set only by ComEndereco(EnderecoNacional) and read by Build to create the Carteira; the
        /// string overload of ComEndereco does not clear it.
        /// </summary>
        private EnderecoNacional enderecoNacional;
        public virtual Municipio Municipio { get; protected set; }
        public virtual string Endereco { get; protected set; }
        public virtual string Documento { get; protected set; }
        /// <summary>
        /// Gives empty text when no document was set, so the Length checks in PessoaProxy see 0
        /// instead of null.
        /// </summary>
        public override string CpfCnpj => Documento ?? string.Empty;

        public override IPessoaProxy PessoaProxy
        {
            get
            {
                // A document of length 11 goes to SetarCpf and any other length, including 0, goes
                // to SetarCnpj; an unset Documento therefore passes null as the CNPJ. Without a
                // Carteira the fallback reads Municipio.Uf.Pais, so Municipio must be set first.
                // Each read builds a new proxy.
                return PessoaProxyFactory.Init()
                    .SetarTipoPessoa(TipoPessoa.Consumidor)
                    .SetarId(Id.ToString())
                    .SetarNome(Nome)
                    .SetarCpf((CpfCnpj.Length == 11 ? Documento : string.Empty))
                    .SetarCnpj((CpfCnpj.Length != 11 ? Documento : string.Empty))
                    .SetarClassificacao(Classificacao)
                    .SetarIndicadorOperacaoConsumidorFinal(new ConsumidorFinal())
                    .SetarEnderecoPrincipal(HelperObject.IsNotNull(Carteira) ? Carteira.EnderecoPrincipalProxy : EnderecoProxyFactory.Init().SetarMunicipio(Municipio).SetarPais(Municipio.Uf.Pais).SetarLogradouro(Endereco).Criar())
                    .SetarCliente(ClienteHistoricoFactory.Init().Criar())
                    .SetarTelefonePrincipal(Carteira?.TelefonePrincipal?.Numero)
                    .SetarTelefoneWhatsApp(Carteira?.TelefoneWhatsApp?.Numero)
                    .SetarEmailPrincipal(Carteira?.EmailPrincipal?.Endereco)
                    .SetarEmailOrcamento(Carteira?.EmailOrcamento?.Endereco)
                    .SetarIndicadorIeDestinatario(IndicadorIeDestinatario)
                    .SetarSitePrincipal(Carteira?.Site?.Endereco)
                    .SetarNaoProtestar(NaoProtestar)
                    .SetarPercentualFunrural(PercentualFunrural)
                    .Criar();
            }
        }

        public static Consumidor Criar()
        {
            return new Consumidor();
        }

        public virtual Consumidor ComNome(string nome)
        {
            Nome = nome;
            return this;
        }

        public virtual Consumidor ComDocumento(string documento)
        {
            // A null or blank document returns early without validation, leaving any earlier
            // Documento in place.
            if (string.IsNullOrWhiteSpace(documento))
            {
                return this;
            }

            documento = documento.RemoveCaracteresAlfanumerico();

            // When the check fails, AssertionConcern is called before the assignment, so Documento
            // keeps its previous value.
            AssertionConcern.AssertArgumentTrue(documento.ValidarCpfCnpj(), string.Format(Messages.exception_Invalido, "Documento", GetType().Name));
            
            Documento = documento;
            return this;
        }

        public virtual Consumidor ComEndereco(string endereco)
        {
            Endereco = endereco;
            return this;
        }

        public virtual Consumidor ComMunicipio(int codigoIbgeMunicipio)
        {
            // Resolves the municipality from its IBGE code through ObterMunicipioPorCodigoIbge.
            Municipio = codigoIbgeMunicipio.ObterMunicipioPorCodigoIbge();
            return this;
        }

        public virtual Consumidor ComEndereco(EnderecoNacional endereco)
        {
            // Copies the text and municipality out of the structured address and keeps the whole
            // object for Build.
            Endereco = endereco.Endereco;
            enderecoNacional = endereco;
            Municipio = endereco.Municipio;

            return this;
        }

        public virtual Consumidor ComCarteira(Carteira carteira)
        {
            // Build replaces this Carteira whenever an EnderecoNacional was given, no matter the
            // call order.
            Carteira = carteira;
            return this;
        }

        public virtual Consumidor Build()
        {
            // Every Carteira argument except the address is null.
            if (HelperObject.IsNotNull(enderecoNacional))
            {
                Carteira = new Carteira(enderecoNacional, null, null, null,
                    null, null, null, null,
                    null, null,
                    null, null, null, null,
                    null, null, null, null, null, null,
                    null, null,
                    null, null, null, null,
                    null, null, null, null,
                    null, null);
            }

            // Every Build call replaces Cliente with zeros, empty ObjectIds and DateTime.MinValue,
            // discarding any earlier Cliente.
            Cliente = new Cliente(decimal.Zero, false, DateTime.MinValue, ObjectId.Empty, ObjectId.Empty, ObjectId.Empty, ObjectId.Empty, 0, decimal.Zero, ObjectId.Empty, 0);

            return this;
        }

        /// <summary>
        /// Returns the plain text field even when a Carteira holds a structured address.
        /// </summary>
        public override string ObterEndereco() => Endereco;
    }
}
