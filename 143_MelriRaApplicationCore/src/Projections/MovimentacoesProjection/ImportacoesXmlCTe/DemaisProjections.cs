/*
 * Converts the emitter and IBS/CBS tax groups read from CT-e and CT-e OS XML classes into domain
 * objects: tax percentage records, addresses and supplier people. Each projection has two
 * overloads, one per XML variant, and the bodies of each pair match line for line. Every public
 * Morfar returns null when its input is null. Otherwise it hands the values to a fluent factory
 * and ends with Criar. Tax and address codes are resolved through value-object repositories and
 * services. A supplier is built through FornecedorProjection.Morfar, which calls MorfarCarteira,
 * which in turn calls the address Morfar and looks up the state by its abbreviation.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Generos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Base;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using Emit = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Emitente.Emit;
using EmitCteOs = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Emitente.Emit;
using IBSCBS = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.IBSCBS;
using IBSCBSCteOs = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IBSCBS;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlCTe;

/// <summary>
/// Extension methods that turn the IBS/CBS tax group of a CT-e or CT-e OS into an
/// IPercentualReformaTributariaDigitado tied to an OperacaoFiscal.
/// </summary>
public static class IBSCBSProjection
{
    /// <summary>
    /// Builds the tax record in one of two shapes: a minimal one when the gIBSCBS group is absent,
    /// or a full one with rates, reductions, deferrals, presumed credit, regular taxation and
    /// amounts. operacaoFiscal is dereferenced in both shapes, so it must not be null whenever
    /// ibsCbs is not null.
    /// </summary>
    public static IPercentualReformaTributariaDigitado Morfar(this IBSCBS ibsCbs, OperacaoFiscal operacaoFiscal)
    {
        if (HelperObject.IsNull(ibsCbs))
            return null;

        // The classification is looked up before the gIBSCBS check because both the minimal and
        // the full result set it.
        var classificacaoTributariaIbsCbs = new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(ibsCbs.CST, ibsCbs.cClassTrib);


        // Without gIBSCBS the result carries only the CST, the operation reference and the
        // classification. No rate or value setter is called.
        if (HelperObject.IsNull(ibsCbs.gIBSCBS))
            return FluentFactory<PercentualReformaTributariaDigitadoFactory>.Init()
                .SetarCodigoSituacaoTributaria(ibsCbs.CST)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarClassificaoTributaria(classificacaoTributariaIbsCbs)
                .Criar();
        
        // Stays at its default unless gTribRegular exists. It is read only inside the ternary
        // below, which tests gTribRegular again, so the default is never passed to
        // PercentualRegular.
        var classificacaoTributariaIbsCbsRegular = default(ClassificacaoTributariaIbsCbs);
        
        if (HelperObject.IsNotNull(ibsCbs.gIBSCBS.gTribRegular))
            classificacaoTributariaIbsCbsRegular = new ClassificacaoTributariaIbsCbsValueObjectRepository()
                .ObterClassificacao(ibsCbs.gIBSCBS.gTribRegular.CSTReg, ibsCbs.gIBSCBS.gTribRegular.cClassTribReg);
        
        // The presumed-credit code is taken only from the IBS credit group gIBSCredPres. When that
        // group is absent, the code passed to SetarCodigoCreditoPresumido keeps its default.
        var codigoCreditoPresumido = default(CodigoCreditoPresumidoIbsCbs);
        if (HelperObject.IsNotNull(ibsCbs.gIBSCBS.gIBSCredPres))
            codigoCreditoPresumido = new CodigoCreditoPresumidoIbsCbsValueObjectRepository()
                .ObterCodigoCreditoPresumidoIbsCbs(ibsCbs.gIBSCBS.gIBSCredPres.cCredPres);

        // Optional subgroups are read with ?. and ?? so that a missing group yields 0. For
        // example, if gIBSUF has no gDif, both the IBS deferral percentage and the deferral value
        // are set to 0. gIBSUF.pIBSUF and gCBS.pCBS are read without ?., so those two groups must
        // exist whenever gIBSCBS does. PercentualRegular is built only when gTribRegular is
        // present, and null is passed otherwise.
        return FluentFactory<PercentualReformaTributariaDigitadoFactory>.Init()
            .SetarCodigoSituacaoTributaria(ibsCbs.CST)
            .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
            .SetarClassificaoTributaria(classificacaoTributariaIbsCbs)
            .SetarAliquotaIbs(ibsCbs.gIBSCBS.gIBSUF.pIBSUF)
            .SetarAliquotaCbs(ibsCbs.gIBSCBS.gCBS.pCBS)
            .SetarPercentualReducaoAliquotaIbs(ibsCbs.gIBSCBS.gIBSUF?.gRed?.pRedAliq ?? 0)
            .SetarPercentualReducaoAliquotaCbs(ibsCbs.gIBSCBS.gCBS?.gRed?.pRedAliq ?? 0)
            .SetarPercentualReducaoAliquotaIbsMunicipio(ibsCbs.gIBSCBS.gIBSMun?.gRed?.pRedAliq ?? 0)
            .SetarPercentualDiferimentoIbs(ibsCbs.gIBSCBS.gIBSUF?.gDif?.pDif ?? 0)
            .SetarPercentualDiferimentoCbs(ibsCbs.gIBSCBS.gCBS?.gDif?.pDif ?? 0)
            .SetarCodigoCreditoPresumido(codigoCreditoPresumido)
            .SetarPercentualCreditoPresumidoIbs(ibsCbs.gIBSCBS.gIBSCredPres?.pCredPres ?? 0)
            .SetarPercentualCreditoPresumidoCbs(ibsCbs.gIBSCBS.gCBSCredPres?.cCredPres ?? 0)
            .SetarPercentualRegular(
                HelperObject.IsNotNull(ibsCbs.gIBSCBS.gTribRegular)
                    ? PercentualRegular.Criar()
                        .ComSituacaoTributariaRegular(ibsCbs.gIBSCBS.gTribRegular.CSTReg)
                        .ComClassificacaoTributariaRegularIbsCbs(classificacaoTributariaIbsCbsRegular)
                        .ComAliquotaCbs(ibsCbs.gIBSCBS.gTribRegular.pAliqEfetRegCBS)
                        .ComAliquotaIbsUf(ibsCbs.gIBSCBS.gTribRegular.pAliqEfetRegIBSUF)
                        .ComAliquotaIbsMunicipio(ibsCbs.gIBSCBS.gTribRegular.pAliqEfetRegIBSMun)
                    : null
            )
            .SetarAliquotaIbsMunicipio(ibsCbs.gIBSCBS.gIBSMun?.pIBSMun ?? 0)
            .SetarPercentualDiferimentoIbsMunicipio(ibsCbs.gIBSCBS.gIBSMun?.gDif?.pDif ?? 0)
            .SetarValorBaseCalculo(ibsCbs.gIBSCBS.vBC)
            .SetarValorIbs(ibsCbs.gIBSCBS.gIBSUF?.vIBSUF ?? 0)
            .SetarValorIbsMunicipio(ibsCbs.gIBSCBS.gIBSMun?.vIBSMun ?? 0)
            .SetarValorCbs(ibsCbs.gIBSCBS.gCBS?.vCBS ?? 0)
            .SetarValorDiferimentoIbs(ibsCbs.gIBSCBS.gIBSUF?.gDif?.vDif ?? 0)
            .SetarValorDiferimentoIbsMunicipio(ibsCbs.gIBSCBS.gIBSMun?.gDif?.vDif ?? 0)
            .SetarValorDiferimentoCbs(ibsCbs.gIBSCBS.gCBS?.gDif?.vDif ?? 0)
            .SetarValorCreditoPresumidoIbs(ibsCbs.gIBSCBS.gIBSCredPres?.vCredPres ?? 0)
            .SetarValorCreditoPresumidoCbs(ibsCbs.gIBSCBS.gCBSCredPres?.vCredPres ?? 0)
            .Criar();
    }
    
    /// <summary>
    /// Same steps as the CT-e overload, applied to the CT-e OS tax type. A change to one overload
    /// needs the same change in the other to keep both imports consistent.
    /// </summary>
    public static IPercentualReformaTributariaDigitado Morfar(this IBSCBSCteOs ibsCbs, OperacaoFiscal operacaoFiscal)
    {
        if (HelperObject.IsNull(ibsCbs))
            return null;

        // Shared by both result shapes below, as in the CT-e overload.
        var classificacaoTributariaIbsCbs = new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(ibsCbs.CST, ibsCbs.cClassTrib);

        // Minimal result when the CT-e OS document has no gIBSCBS group.
        if (HelperObject.IsNull(ibsCbs.gIBSCBS))
            return FluentFactory<PercentualReformaTributariaDigitadoFactory>.Init()
                .SetarCodigoSituacaoTributaria(ibsCbs.CST)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarClassificaoTributaria(classificacaoTributariaIbsCbs)
                .Criar();
        
        // Resolved only when the regular-taxation group exists, from its own CST and
        // classification code.
        var classificacaoTributariaIbsCbsRegular = default(ClassificacaoTributariaIbsCbs);
        
        if (HelperObject.IsNotNull(ibsCbs.gIBSCBS.gTribRegular))
            classificacaoTributariaIbsCbsRegular = new ClassificacaoTributariaIbsCbsValueObjectRepository()
                .ObterClassificacao(ibsCbs.gIBSCBS.gTribRegular.CSTReg, ibsCbs.gIBSCBS.gTribRegular.cClassTribReg);
        
        // Presumed-credit code comes from gIBSCredPres alone, not from gCBSCredPres.
        var codigoCreditoPresumido = default(CodigoCreditoPresumidoIbsCbs);
        if (HelperObject.IsNotNull(ibsCbs.gIBSCBS.gIBSCredPres))
            codigoCreditoPresumido = new CodigoCreditoPresumidoIbsCbsValueObjectRepository()
                .ObterCodigoCreditoPresumidoIbsCbs(ibsCbs.gIBSCBS.gIBSCredPres.cCredPres);

        // Missing optional subgroups default to 0 through ?? here as well. gIBSUF and gCBS must be
        // present because their rates are read directly.
        return FluentFactory<PercentualReformaTributariaDigitadoFactory>.Init()
            .SetarCodigoSituacaoTributaria(ibsCbs.CST)
            .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
            .SetarClassificaoTributaria(classificacaoTributariaIbsCbs)
            .SetarAliquotaIbs(ibsCbs.gIBSCBS.gIBSUF.pIBSUF)
            .SetarAliquotaCbs(ibsCbs.gIBSCBS.gCBS.pCBS)
            .SetarPercentualReducaoAliquotaIbs(ibsCbs.gIBSCBS.gIBSUF?.gRed?.pRedAliq ?? 0)
            .SetarPercentualReducaoAliquotaCbs(ibsCbs.gIBSCBS.gCBS?.gRed?.pRedAliq ?? 0)
            .SetarPercentualReducaoAliquotaIbsMunicipio(ibsCbs.gIBSCBS.gIBSMun?.gRed?.pRedAliq ?? 0)
            .SetarPercentualDiferimentoIbs(ibsCbs.gIBSCBS.gIBSUF?.gDif?.pDif ?? 0)
            .SetarPercentualDiferimentoCbs(ibsCbs.gIBSCBS.gCBS?.gDif?.pDif ?? 0)
            .SetarCodigoCreditoPresumido(codigoCreditoPresumido)
            .SetarPercentualCreditoPresumidoIbs(ibsCbs.gIBSCBS.gIBSCredPres?.pCredPres ?? 0)
            .SetarPercentualCreditoPresumidoCbs(ibsCbs.gIBSCBS.gCBSCredPres?.cCredPres ?? 0)
            .SetarPercentualRegular(
                HelperObject.IsNotNull(ibsCbs.gIBSCBS.gTribRegular)
                    ? PercentualRegular.Criar()
                        .ComSituacaoTributariaRegular(ibsCbs.gIBSCBS.gTribRegular.CSTReg)
                        .ComClassificacaoTributariaRegularIbsCbs(classificacaoTributariaIbsCbsRegular)
                        .ComAliquotaCbs(ibsCbs.gIBSCBS.gTribRegular.pAliqEfetRegCBS)
                        .ComAliquotaIbsUf(ibsCbs.gIBSCBS.gTribRegular.pAliqEfetRegIBSUF)
                        .ComAliquotaIbsMunicipio(ibsCbs.gIBSCBS.gTribRegular.pAliqEfetRegIBSMun)
                    : null
            )
            .SetarAliquotaIbsMunicipio(ibsCbs.gIBSCBS.gIBSMun?.pIBSMun ?? 0)
            .SetarPercentualDiferimentoIbsMunicipio(ibsCbs.gIBSCBS.gIBSMun?.gDif?.pDif ?? 0)
            .SetarValorBaseCalculo(ibsCbs.gIBSCBS.vBC)
            .SetarValorIbs(ibsCbs.gIBSCBS.gIBSUF?.vIBSUF ?? 0)
            .SetarValorIbsMunicipio(ibsCbs.gIBSCBS.gIBSMun?.vIBSMun ?? 0)
            .SetarValorCbs(ibsCbs.gIBSCBS.gCBS?.vCBS ?? 0)
            .SetarValorDiferimentoIbs(ibsCbs.gIBSCBS.gIBSUF?.gDif?.vDif ?? 0)
            .SetarValorDiferimentoIbsMunicipio(ibsCbs.gIBSCBS.gIBSMun?.gDif?.vDif ?? 0)
            .SetarValorDiferimentoCbs(ibsCbs.gIBSCBS.gCBS?.gDif?.vDif ?? 0)
            .SetarValorCreditoPresumidoIbs(ibsCbs.gIBSCBS.gIBSCredPres?.vCredPres ?? 0)
            .SetarValorCreditoPresumidoCbs(ibsCbs.gIBSCBS.gCBSCredPres?.vCredPres ?? 0)
            .Criar();
    }
}

/// <summary>
/// Extension methods that map a CT-e or CT-e OS address block to the domain Endereco.
/// </summary>
public static class EnderecoProjection
{
    /// <summary>
    /// Text fields go through ToStringEmptyWhenNull before reaching the factory. The municipality
    /// is resolved from its IBGE code and the country from its BACEN code, each converted with
    /// ToInt before the lookup.
    /// </summary>
    public static Endereco Morfar(this EnderBase enderEmit)
    {
        if (HelperObject.IsNull(enderEmit))
            return null;
        
        return FluentFactory<EnderecoFactory>.Init()
            .SetarNumero(enderEmit.Numero.ToStringEmptyWhenNull())
            .SetarLogradouro(enderEmit.Logradouro.ToStringEmptyWhenNull())
            .SetarComplemento(enderEmit.Complemento.ToStringEmptyWhenNull())
            .SetarBairro(enderEmit.Bairro.ToStringEmptyWhenNull())
            .SetarCep(enderEmit.Cep.ToStringEmptyWhenNull())
            .SetarMunicipio(MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(enderEmit.CodigoMunicipio.ToInt()))
            .SetarPais(PaisValueObjectService.ObterPaisPorCodigoBacen(enderEmit.CodigoPais.ToInt()))
            .Criar();
    }
    
    /// <summary>
    /// Same mapping for the CT-e OS address type; keep it in step with the CT-e overload.
    /// </summary>
    public static Endereco Morfar(this EnderBaseCteOs enderEmit)
    {
        if (HelperObject.IsNull(enderEmit))
            return null;
        
        return FluentFactory<EnderecoFactory>.Init()
            .SetarNumero(enderEmit.Numero.ToStringEmptyWhenNull())
            .SetarLogradouro(enderEmit.Logradouro.ToStringEmptyWhenNull())
            .SetarComplemento(enderEmit.Complemento.ToStringEmptyWhenNull())
            .SetarBairro(enderEmit.Bairro.ToStringEmptyWhenNull())
            .SetarCep(enderEmit.Cep.ToStringEmptyWhenNull())
            .SetarMunicipio(MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(enderEmit.CodigoMunicipio.ToInt()))
            .SetarPais(PaisValueObjectService.ObterPaisPorCodigoBacen(enderEmit.CodigoPais.ToInt()))
            .Criar();
    }
}

/// <summary>
/// Builds a supplier Pessoa from the emitter of an imported CT-e or CT-e OS.
/// </summary>
public static class FornecedorProjection
{
    /// <summary>
    /// Registers the emitter as a legal-entity supplier. It fixes the classification to Fornecedor,
    /// the gender to NaoInformado, and a fixed observation text that marks the import origin. The
    /// trade name falls back to Nome only when Fantasia is null; an empty Fantasia is kept as is.
    /// </summary>
    public static Pessoa Morfar(this Emit emit)
    {
        if (HelperObject.IsNull(emit))
            return null;
        
        return FluentFactory<PessoaFactory>.Init()
            .SetarNome((emit.Nome))
            .SetarObservacao("Cadastro efetuado através da rotina de importação de CTe do módulo CTRC")
            .SetarClassificacao(TipoPessoa.Fornecedor)
            .SetarGenero(FluentFactory<GeneroFactory>.Init().Criar(Genero.NaoInformado))
            .SetarCNPJ(emit.Cnpj)
            .SetarFornecedor(FluentFactory<FornecedorFactory>.Init().Criar())
            .SetarNomeFantasia((emit.Fantasia ?? emit.Nome))
            .SetarCarteira(MorfarCarteira(emit))
            .Criar();
    }

    /// <summary>
    /// Assembles the wallet holding the main address, the optional phone and the state
    /// registration. Unlike Morfar, this method does not check for null, and it reads emit.Endereco
    /// directly, so the emitter must carry an address block.
    /// </summary>
    private static Carteira MorfarCarteira(Emit emit)
    {
        TelefoneFixo telefoneFixo = null;
        // A null or empty phone skips the factory, so SetarTelefonePrincipal receives null rather
        // than an empty phone.
        if (!string.IsNullOrEmpty(emit.Endereco.Telefone))
            telefoneFixo = FluentFactory<TelefoneFactory>.Init()
                .SetarNumero(emit.Endereco.Telefone)
                .Criar<TelefoneFixo>();

        // The address is mapped through EnderecoProjection.Morfar. The IE takes its state from the
        // address Uf abbreviation through UFValueObjectService.
        return FluentFactory<CarteiraFactory>.Init()
            .SetarEnderecoPrincipal(emit.Endereco.Morfar())
            .SetarTelefonePrincipal(telefoneFixo)
            .SetarIE(FluentFactory<IEFactory>.Init()
                .SetarNumero(emit.Ie)
                .SetarUf(UFValueObjectService.ObterPorSigla(emit.Endereco.Uf))
                .Criar())
            .Criar();
    }
    
    /// <summary>
    /// Same supplier construction for the CT-e OS emitter, including the fixed observation text and
    /// the null-only fallback of the trade name to Nome.
    /// </summary>
    public static Pessoa Morfar(this EmitCteOs emit)
    {
        if (HelperObject.IsNull(emit))
            return null;
        
        return FluentFactory<PessoaFactory>.Init()
            .SetarNome((emit.Nome))
            .SetarObservacao("Cadastro efetuado através da rotina de importação de CTe do módulo CTRC")
            .SetarClassificacao(TipoPessoa.Fornecedor)
            .SetarGenero(FluentFactory<GeneroFactory>.Init().Criar(Genero.NaoInformado))
            .SetarCNPJ(emit.Cnpj)
            .SetarFornecedor(FluentFactory<FornecedorFactory>.Init().Criar())
            .SetarNomeFantasia((emit.Fantasia ?? emit.Nome))
            .SetarCarteira(MorfarCarteira(emit))
            .Criar();
    }

    /// <summary>
    /// Same wallet construction for the CT-e OS emitter. emit.Endereco must be present because it
    /// is read without a null check.
    /// </summary>
    private static Carteira MorfarCarteira(EmitCteOs emit)
    {
        TelefoneFixo telefoneFixo = null;
        // Null or empty phone text leaves telefoneFixo null, so no phone is attached.
        if (!string.IsNullOrEmpty(emit.Endereco.Telefone))
            telefoneFixo = FluentFactory<TelefoneFactory>.Init()
                .SetarNumero(emit.Endereco.Telefone)
                .Criar<TelefoneFixo>();

        // Address and IE state both come from the emitter's address block, with the state looked
        // up by its abbreviation.
        return FluentFactory<CarteiraFactory>.Init()
            .SetarEnderecoPrincipal(emit.Endereco.Morfar())
            .SetarTelefonePrincipal(telefoneFixo)
            .SetarIE(FluentFactory<IEFactory>.Init()
                .SetarNumero(emit.Ie)
                .SetarUf(UFValueObjectService.ObterPorSigla(emit.Endereco.Uf))
                .Criar())
            .Criar();
    }
}
