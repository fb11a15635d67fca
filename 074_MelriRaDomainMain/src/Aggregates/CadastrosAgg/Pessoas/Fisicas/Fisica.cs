/*
 * Fisica is the natural-person registration built on Pessoa. Its constructor hands the shared data
 * to the base class, then checks CPF, address, email and gender rules against the roles that were
 * supplied. Next it stores the person-specific fields, putting placeholder objects in place of
 * null classification values, and only then records search terms, because that step reads the
 * properties just assigned. Read-only proxy properties turn the entity into proxy objects through
 * fluent factories. AtualizarPessoa merges another Pessoa into a fresh Fisica that keeps this
 * one's Id and Versao, so every constructor check runs again on the merged data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;

using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;

using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Generos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores;

using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Profissoes;

using MelriRa.Domain.Main.Resources;

using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;

using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario;
using MelriRa.Infrastructure.Crosscutting.Model.Pessoas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Validation = MelriRa.Infrastructure.Crosscutting.Validation;



namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Deficiencias;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.OpcoesDeficiencias;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Racas;
    using Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
    using Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
    using Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
    using Infrastructure.Crosscutting.Model.Classificacoes;
    using Infrastructure.Crosscutting.Model.Comissoes;
    using Infrastructure.Crosscutting.Validation;

    /// <summary>
    /// Natural person. CpfCnpj is served from Cpf, and each optional role (Vendedor, Tecnico,
    /// Paciente and the others) is a nullable property that is null when the person does not hold
    /// that role.
    /// </summary>
    public class Fisica : Pessoa
    {
        /// <summary>
        /// Only nome, classificacao and naoProtestar are required. Every other argument is optional
        /// and may be null or zero. Any assertion below that fails stops construction, and by then
        /// the base constructor has already run.
        /// </summary>
        public Fisica(string nome, MelriRa.Infrastructure.Crosscutting.Model.Classificacoes.Classificacao classificacao, bool naoProtestar, string cpf = null, string nomePai = null, string nomeMae = null, Genero genero = null, Raca raca = null, Deficiencia deficiencia = null, OpcoesDeficiencia opcaoDeficiencia = null, string apelido = null, string conjuge = null, DateTime dataNascimento = new DateTime(), Profissao profissao = null, Municipio naturalidade = null, Pais nacionalidade = null, Vendedor vendedor = null, Tecnico tecnico = null, Contabilista contabilista = null, Entregador entregador = null, Farmaceutico farmaceutico = null, Prescritor prescritor = null, Paciente paciente = null, CNH cnh = null, string numeroInscricaoTrabalhador = null, string carteiraTrabalhoPrevidenciaSocial = null, string cartaoNacionalSaude = null, RG rg = null, Carteira carteira = null, Cliente cliente = null, Fornecedor fornecedor = null, Transportadora transportadora = null, int diaAcerto = 0, byte[] imagem = null, string observacao = null, Frentista frentista = null, IEnumerable<Autorizacao> autorizacoes = null, IEnumerable<ICampoPersonalizado> camposPersonalizado = null, IEnumerable<string> pessoasAutorizadas = null, ColaboradorIndustria colaboradorIndustria = null, Segmentacao segmentacao = null, IEnumerable<CreditoServico> creditoServicos = null, bool podeReceberDoacaoCashback = false, IndicadorOperacaoConsumidorFinal indicadorOperacao = null, decimal percentualFunrural = 0, string registroMunicipal = null, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId)) : base(nome, classificacao, naoProtestar, diaAcerto, imagem, observacao, carteira, cliente, fornecedor, transportadora, autorizacoes, camposPersonalizado, cpf, segmentacao, creditoServicos, podeReceberDoacaoCashback, indicadorOperacao, percentualFunrural, ativo, versao, id)
        {
            // A person who is farmaceutico, contabilista, cliente, fornecedor or transportadora
            // must have a CPF, so null or a zero-length string fails here. For example, passing a
            // cliente with cpf "" raises the "Cpf" invalid message.
            AssertionConcern.AssertArgumentFalse((!HelperObject.IsNull(farmaceutico) || !HelperObject.IsNull(contabilista) || !HelperObject.IsNull(cliente) || !HelperObject.IsNull(fornecedor) || !HelperObject.IsNull(transportadora)) && (HelperObject.IsNull(cpf) || cpf.Length == 0), String.Format(Messages.exception_Invalido, "Cpf", this.GetType().Name));
            // A CPF that is not blank must pass ValidadorCPFCNPJ.ValidarCpfCnpj. A null or blank
            // CPF skips this check, so a person with none of the roles above may be created
            // without a CPF.
            AssertionConcern.AssertArgumentFalse(!String.IsNullOrWhiteSpace(cpf) && (!Validation.ValidadorCPFCNPJ.ValidarCpfCnpj(cpf)), String.Format(Messages.exception_Invalido, "Cpf", this.GetType().Name));
            // Contabilista and farmaceutico both need a carteira that has an EnderecoPrincipal.
            // When both roles are present, the message names the contabilista, because that test
            // comes first in the conditional.
            AssertionConcern.AssertArgumentFalse((!HelperObject.IsNull(contabilista) || !HelperObject.IsNull(farmaceutico)) && (HelperObject.IsNull(carteira) || HelperObject.IsNull(carteira.EnderecoPrincipal)), HelperObject.IsNotNull(contabilista) ? "O endereço principal do contabilista não foi informado." : HelperObject.IsNotNull(farmaceutico) ? "O endereço principal do farmacêutico não foi informado" : "O endereço principal não foi informado.");
            // Only contabilista also needs a principal email in the carteira. A farmaceutico with
            // no email passes.
            AssertionConcern.AssertArgumentFalse(!HelperObject.IsNull(contabilista) && (HelperObject.IsNull(carteira) || HelperObject.IsNull(carteira.EmailPrincipal)), "O endereço eletrônico tipo email principal não foi informado.");
            // A paciente needs a real gender. This runs before the Nenhum default is applied
            // below, so both a null genero and an explicit Nenhum are rejected here.
            AssertionConcern.AssertArgumentFalse(!HelperObject.IsNull(paciente) && (HelperObject.IsNull(genero) || (genero is Nenhum)), "Gênero não informado.");

            // Stored exactly as given and not copied, so a null list stays null.
            this.PessoasAutorizadas = pessoasAutorizadas;
            // Free-text fields go through HelperString.IsEmptyUseNull before being stored. The
            // same treatment is used for the mother's name, apelido, conjuge and the document
            // numbers below.
            this.NomePai = HelperString.IsEmptyUseNull(nomePai);
            this.NomeMae = HelperString.IsEmptyUseNull(nomeMae);
            // Genero, Raca and Deficiencia are never left null. Missing values become their "no
            // information" placeholder objects, and the paciente check above tests for exactly
            // that placeholder.
            this.Genero = genero ?? new Nenhum();
            this.Raca = raca ?? new Racas.NaoInformar();
            this.Deficiencia = deficiencia ?? new Deficiencias.NaoInformar();
            // A missing disability option falls back to DeficienciaFisica, not to a "not informed"
            // option like the three fields above.
            this.OpcaoDeficiencia = (opcaoDeficiencia ?? new DeficienciaFisica());

            // A default(DateTime) value equals DateTime.MinValue and means "no birth date". In
            // that case DataNascimento, MesNascimento and DiaNascimento all stay null. For
            // example, 1990-03-15 stores the full date with MesNascimento 3 and DiaNascimento 15.
            if (dataNascimento != DateTime.MinValue)
            {
                this.DataNascimento = dataNascimento;
                this.MesNascimento = dataNascimento.Month;
                this.DiaNascimento = dataNascimento.Day;
            }
            this.Apelido = HelperString.IsEmptyUseNull(apelido);
            this.Conjuge = HelperString.IsEmptyUseNull(conjuge);
            this.Profissao = profissao;
            this.Naturalidade = naturalidade;
            this.Nacionalidade = nacionalidade;
            this.Vendedor = vendedor;
            this.Tecnico = tecnico;
            this.Contabilista = contabilista;
            this.Entregador = entregador;
            this.Farmaceutico = farmaceutico;
            this.Prescritor = prescritor;
            this.Paciente = paciente;
            this.Cnh = cnh;
            this.NumeroInscricaoTrabalhador = HelperString.IsEmptyUseNull(numeroInscricaoTrabalhador);
            this.CarteiraTrabalhoPrevidenciaSocial = HelperString.IsEmptyUseNull(carteiraTrabalhoPrevidenciaSocial);
            this.CartaoNacionalSaude = HelperString.IsEmptyUseNull(cartaoNacionalSaude);
            this.RegistroMunicipal = HelperString.IsEmptyUseNull(registroMunicipal);
            this.Rg = rg;
            this.Frentista = frentista;
            this.ColaboradorIndustria = colaboradorIndustria;

            // Must stay after all the assignments, because the override reads the role and
            // document properties set above.
            AdicionarInformacoesPesquisa();
        }

        /// <summary>
        /// Adds search terms to the base search data. A role name is added for each non-null role,
        /// the CNH number, RG number and apelido are added, and then the base terms are added.
        /// </summary>
        protected override void AdicionarInformacoesPesquisa()
        {
            // Each role is tagged by a fixed literal string, not by data from the role object, so
            // searches can find people by role.
            if (this.ColaboradorIndustria != null)
                this.AdicionarInformacaoPesquisa("ColaboradorIndustria");
            // Null-conditional access keeps a missing CNH or RG from throwing. When a document or
            // apelido is absent, its slot in the list is null.
            this.AdicionarInformacaoPesquisa(new List<string> { this.Cnh?.Numero, this.Rg?.Numero, this.Apelido });
            if (this.Vendedor != null)
                this.AdicionarInformacaoPesquisa("Vendedor");
            if (this.Tecnico != null)
                this.AdicionarInformacaoPesquisa("Tecnico");
            if (this.Entregador != null)
                this.AdicionarInformacaoPesquisa("Entregador");
            if(this.Frentista != null)
                this.AdicionarInformacaoPesquisa("Frentista");
            if (this.Farmaceutico != null)
                this.AdicionarInformacaoPesquisa("Farmaceutico");
            if(this.Prescritor != null)
                this.AdicionarInformacaoPesquisa("Prescritor");
            if (this.Contabilista != null)
                this.AdicionarInformacaoPesquisa("Contabilista");
            if (this.Paciente != null)
                this.AdicionarInformacaoPesquisa("Paciente");
            // The base terms are added after this class's terms. Any filtering of the null entries
            // is left to AdicionarInformacaoPesquisa.
            base.AdicionarInformacoesPesquisa();
        }

        #region Propriedades

        /// <summary>
        /// Propriedade de Pessoa Autorizada
        /// </summary>
        public virtual IEnumerable<string> PessoasAutorizadas { get; protected set; }

        /// <summary>
        /// Propriedade de Nome do Pai
        /// </summary>
        public virtual string NomePai { get; protected set; }

        /// <summary>
        /// Propriedade de Nome da Mãe
        /// </summary>
        public virtual string NomeMae { get; protected set; }

        /// <summary>
        /// Propriedade de Genero
        /// </summary>
        public virtual Genero Genero { get; protected set; }

        /// <summary>
        /// Propriedade de Raca
        /// </summary>
        public virtual Raca Raca { get; protected set; }

        /// <summary>
        /// Propriedade de Deficiencia
        /// </summary>
        public virtual Deficiencia Deficiencia { get; protected set; }

        /// <summary>
        /// Propriedade de OpcaoDeficiencia
        /// </summary>
        public virtual OpcoesDeficiencia OpcaoDeficiencia { get; protected set; }

        /// <summary>
        /// Propriedade de Data de Nascimento
        /// </summary>
        public virtual DateTime? DataNascimento { get; protected set; }

        /// <summary>
        /// Propriedade Dia do Nascimento
        /// </summary>
        public virtual int? DiaNascimento { get; protected set; }

        /// <summary>
        /// Propriedade Mes do Nascimento
        /// </summary>
        public virtual int? MesNascimento { get; protected set; }

        /// <summary>
        /// Propriedade de Apelido
        /// </summary>
        public virtual string Apelido { get; protected set; }

        /// <summary>
        /// Propriedade de Conjuge
        /// </summary>
        public virtual string Conjuge { get; protected set; }

        /// <summary>
        /// Propriedade de Profissão
        /// </summary>
        public virtual Profissao Profissao { get; protected set; }

        /// <summary>
        /// Propriedade de Naturalidade
        /// </summary>
        public virtual Municipio Naturalidade { get; protected set; }

        /// <summary>
        /// Propriedade de Nacionalidade
        /// </summary>
        public virtual Pais Nacionalidade { get; protected set; }

        /// <summary>
        /// Propriedade de CNH
        /// </summary>
        public virtual CNH Cnh { get; protected set; }

        /// <summary>
        /// Propriedade de Numero de Inscrição do Trabalhador
        /// </summary>
        public virtual string NumeroInscricaoTrabalhador { get; protected set; }

        /// <summary>
        /// Propriedade CarteiraTrabalhoPrecidenciaSocial
        /// </summary>
        public virtual string CarteiraTrabalhoPrevidenciaSocial { get; protected set; }

        /// <summary>
        /// Propriedade CartaoNacionalSaude
        /// </summary>
        public virtual string CartaoNacionalSaude { get; protected set; }

        /// <summary>
        /// Propriedade RegistroMunicipal
        /// </summary>
        public virtual string RegistroMunicipal { get; protected set; }

        /// <summary>
        /// Propriedade de Registro Geral
        /// </summary>
        public virtual RG Rg { get; protected set; }

        /// <summary>
        /// Propriedade de Vendedor
        /// </summary>
        public virtual Vendedor Vendedor { get; protected set; }

        /// <summary>
        /// Propriedade de Tecnico
        /// </summary>
        public virtual Tecnico Tecnico { get; protected set; }

        /// <summary>
        /// Propriedade de Entregador
        /// </summary>
        public virtual Entregador Entregador { get; protected set; }

        /// <summary>
        /// Propriedade de Frentista
        /// </summary>
        public virtual Frentista Frentista { get; protected set; }

        /// <summary>
        /// Propriedade de Farmaceutico
        /// </summary>
        public virtual Farmaceutico Farmaceutico { get; protected set; }

        /// <summary>
        /// Propriedade de Prescritor
        /// </summary>
        public virtual Prescritor Prescritor { get; protected set; }

        /// <summary>
        /// Propriedade de Contabilista
        /// </summary>
        public virtual Contabilista Contabilista { get; protected set; }

        /// <summary>
        /// Propriedade de Paciente
        /// </summary>
        public virtual Paciente Paciente { get; protected set; }

        /// <summary>
        /// Propriedade de CPF/CNPJ
        /// </summary>
        public override String CpfCnpj { get { return this.Cpf; } }

        /// <summary>
        /// Propriedade de Colaborador Industria
        /// </summary>
        public virtual ColaboradorIndustria ColaboradorIndustria { get; protected set; }

        #endregion

        /// <summary>
        /// Built fresh on every read, so changes to the entity show up in the next read. Repeated
        /// reads return different proxy instances.
        /// </summary>
        public override IPessoaProxy PessoaProxy
        {
            get
            {
                // A missing RG gives a null number and issuer, UF code 0 and DateTime.MinValue as
                // the issue date. A missing Carteira makes every address, phone, email and site
                // value null. Email lists are projected to their Endereco strings and phones to
                // their Numero strings.
                var fisicaProxy = FluentFactory<PessoaProxyFactory>.Init()
                    .SetarTipoPessoa(Infrastructure.Crosscutting.Enum.TipoPessoa.Fisica)
                    .SetarId(this.Id.ToString())
                    .SetarNome(this.Nome)
                    .SetarCpf(this.Cpf)
                    .SetarRg(this.Rg?.Numero, this.Rg?.OrgaoEmissor, this.Rg?.Uf?.CodigoIbge ?? 0, this.Rg?.DataExpedicao ?? DateTime.MinValue)
                    .SetarIe(this.Carteira?.Ie?.Numero)
                    .SetarClassificacao(this.Classificacao)
                    .SetarIndicadorOperacaoConsumidorFinal(this.IndicadorOperacaoConsumidorFinal)
                    .SetarIndicadorIeDestinatario(this.IndicadorIeDestinatario)
                    .SetarEnderecoPrincipal(this.Carteira?.EnderecoPrincipalProxy)
                    .SetarEnderecoEntrega(this.Carteira?.EnderecoEntregaProxy)
                    .SetarTelefonePrincipal(this.Carteira?.TelefonePrincipal?.Numero)
                    .SetarTelefoneWhatsApp(this.Carteira?.TelefoneWhatsApp?.Numero)
                    .SetarEmailPrincipal(this.Carteira?.EmailPrincipal?.Endereco)
                    .SetarEmailOrcamento(this.Carteira?.EmailOrcamento?.Endereco)
                    .SetarEmailsNfe(this.Carteira?.EmailsNfe?.Select(email => email.Endereco))
                    .SetarEmailsOrcamento(this.Carteira?.EmailsOrcamento?.Select(email => email.Endereco))
                    .SetarEmailsPedidoVenda(this.Carteira?.EmailsPedidoVenda?.Select(email => email.Endereco))
                    .SetarEmailsOrdemServico(this.Carteira?.EmailsOrdemServico?.Select(email => email.Endereco))
                    .SetarEmailsPedidoCompra(this.Carteira?.EmailsPedidoCompra?.Select(email => email.Endereco))
                    .SetarCelulares(this.Carteira?.Celulares?.Select(numero => numero?.Numero))
                    .SetarVendedor(this.VendedorProxy)
                    .SetarTecnico(this.TecnicoProxy)
                    .SetarCliente(this.ClienteProxy)
                    .SetarSitePrincipal(this.Carteira?.Site?.Endereco)
                    .SetarNaoProtestar(this.NaoProtestar)
                    .SetarRegistroMunicipalFisica(this.RegistroMunicipal)
                    .SetarPercentualFunrural(this.PercentualFunrural)
                    .Criar();

                return fisicaProxy;
            }
        }

        /// <summary>
        /// Snapshot of the client terms (credit limit, post-sale contact days, income-tax retention
        /// percentage). It is null when the person is not a client.
        /// </summary>
        public virtual IClienteProxy ClienteProxy
        {
            get
            {
                if (!HelperObject.IsNull(this.Cliente))
                    return FluentFactory<ClienteHistoricoFactory>.Init()
                        .SetarLimiteCredito(this.Cliente.LimiteCredito)
                        .SetarDiasContatoPosVenda(this.Cliente.DiasPrimeiroContatoPosVendaCliente)
                        .SetarPercentualRetencaoIr(this.Cliente.PercentualRetencaoIr)
                        .Criar();

                return null;
            }
        }

        /// <summary>
        /// Snapshot of the seller's commission settings, built as a VendedorHistorico. It is null
        /// when there is no Vendedor.
        /// </summary>
        public virtual IColaboradorProxy VendedorProxy
        {
            get
            {
                if (!HelperObject.IsNull(this.Vendedor))
                    return FluentFactory<ColaboradorHistoricoFactory>.Init()
                        .SetarBaseCalculoComissao((this.Vendedor?.BaseCalculoComissao) ?? default(BaseCalculoComissao))
                        .SetarPercentualComissao(this.Vendedor?.PercentualComissao ?? decimal.Zero)
                        .SetarRegiaoAtuacao(this.Vendedor?.RegiaoAtuacao)
                        .SetarTipoComissao(this.Vendedor?.Comissao)
                        .SetarComissaoSubsidiada(this.Vendedor?.SomenteComissaoSubsidiada ?? false)
                        .Criar<VendedorHistorico>();

                return null;
            }
        }

        /// <summary>
        /// Same as VendedorProxy but built as a TecnicoHistorico. The subsidised-commission flag is
        /// not set for technicians.
        /// </summary>
        public virtual IColaboradorProxy TecnicoProxy
        {
            get
            {
                if (!HelperObject.IsNull(this.Tecnico))
                    return FluentFactory<ColaboradorHistoricoFactory>.Init()
                        .SetarBaseCalculoComissao((this.Tecnico?.BaseCalculoComissao) ?? default(BaseCalculoComissao))
                        .SetarPercentualComissao(this.Tecnico?.PercentualComissao ?? decimal.Zero)
                        .SetarRegiaoAtuacao(this.Tecnico?.RegiaoAtuacao)
                        .SetarTipoComissao(this.Tecnico?.Comissao)
                        .Criar<TecnicoHistorico>();

                return null;
            }
        }

        /// <summary>
        /// A null or blank CPF leaves the current one in place, so the CPF cannot be cleared this
        /// way. The same instance is returned, so calls can be chained.
        /// </summary>
        public override Pessoa AtualizarCpf(string cpf)
        {
            if (!String.IsNullOrWhiteSpace(cpf))
                this.AdicionarCpf(cpf);

            return this;
        }

        /// <summary>
        /// Merges data from another Pessoa, here named clienteMobile. That source supplies the
        /// name, CPF, naoProtestar, diaAcerto, autorizacoes and the active flag. The carteira is
        /// merged through AtualizarCarteira, and every other field comes from this instance.
        /// </summary>
        public virtual Pessoa AtualizarPessoa(Pessoa clienteMobile)
        {
            // base.AtualizarClienteMobile and AtualizarRg run before the new object is built.
            // AtualizarRg replaces or edits this.Rg on the current instance, so this entity
            // changes even though a new one is returned.
            base.AtualizarClienteMobile(clienteMobile);

            var rg = this.AtualizarRg(clienteMobile);

            // Because this is a full constructor call, every check above runs again on the merged
            // data. For example, an invalid CPF from clienteMobile throws here. Passing this.Id
            // and this.Versao makes the result the same entity at the same version.
            var fisica = new Fisica(nome: clienteMobile.Nome,
                cpf: clienteMobile.CpfCnpj,
                naoProtestar: clienteMobile.NaoProtestar,
                classificacao: this.Classificacao,
                nomePai: this.NomePai,
                nomeMae: this.NomeMae,
                genero: this.Genero,
                raca: this.Raca,
                deficiencia: this.Deficiencia,
                opcaoDeficiencia: this.OpcaoDeficiencia,
                apelido: this.Apelido,
                conjuge: this.Conjuge,
                dataNascimento: this.DataNascimento ?? DateTime.MinValue,
                profissao: this.Profissao,
                naturalidade: this.Naturalidade,
                nacionalidade: this.Nacionalidade,
                vendedor: this.Vendedor,
                tecnico: this.Tecnico,
                contabilista: this.Contabilista,
                entregador: this.Entregador,
                farmaceutico: this.Farmaceutico,
                prescritor: this.Prescritor,
                paciente: this.Paciente,
                cnh: this.Cnh,
                numeroInscricaoTrabalhador: this.NumeroInscricaoTrabalhador,
                carteiraTrabalhoPrevidenciaSocial: this.CarteiraTrabalhoPrevidenciaSocial,
                cartaoNacionalSaude: this.CartaoNacionalSaude,
                rg: rg,
                carteira: this.Carteira.AtualizarCarteira(clienteMobile.Carteira),
                cliente: this.Cliente,
                fornecedor: this.Fornecedor,
                transportadora: this.Transportadora,
                diaAcerto: clienteMobile.DiaAcerto,
                imagem: this.Imagem,
                observacao: this.Observacao,
                frentista: this.Frentista,
                autorizacoes: clienteMobile.Autorizacoes,
                camposPersonalizado: this.CamposPersonalizado,
                pessoasAutorizadas: this.PessoasAutorizadas,
                colaboradorIndustria: this.ColaboradorIndustria,
                segmentacao: this.Segmentacao,
                creditoServicos: this.CreditosServicos,
                podeReceberDoacaoCashback: this.PodeReceberDoacaoCashback,
                indicadorOperacao: this.IndicadorOperacao,
                percentualFunrural: this.PercentualFunrural,
                registroMunicipal: this.RegistroMunicipal,
                ativo: clienteMobile.Ativo,
                versao: this.Versao,
                id: this.Id);

            return fisica;
        }

        /// <summary>
        /// Takes the RG number from pessoa viewed as a Fisica. If this entity already has an RG,
        /// only its number is updated through Atualizar. Otherwise a new RG holding just that
        /// number is created. In both cases the number may be null.
        /// </summary>
        private RG AtualizarRg(IEntityVersao pessoa)
        {
            if (!HelperObject.IsNull(this.Rg))
                this.Rg?.Atualizar(HelperObject.To<Fisica>(pessoa)?.Rg?.Numero);
            else
                this.Rg = FluentFactory<RGFactory>.Init().SetarNumero(HelperObject.To<Fisica>(pessoa)?.Rg?.Numero).Criar();

            // Returns the same object now stored in this.Rg, so the new Fisica and this instance
            // share the RG.
            return this.Rg;
        }

        /// <summary>
        /// True only when the base type reports no registration type and none of these eight roles
        /// is set: Vendedor, Tecnico, Paciente, Entregador, Frentista, Farmaceutico, Contabilista
        /// or Prescritor.
        /// </summary>
        public override Boolean PessoaSemTipoCadastro { get { return base.PessoaSemTipoCadastro && (this.Vendedor == null) && (this.Tecnico == null) && (this.Paciente == null) && (this.Entregador == null) && (this.Frentista == null) && (this.Farmaceutico == null) && (this.Contabilista == null) && (this.Prescritor == null); } }

        /// <summary>
        /// Creates an instance without running any check. Every property keeps its default, so
        /// Genero, Raca and the other fields are not given their placeholder values here.
        /// </summary>
        public Fisica() { }
    }
}
