/*
 * The Retorno alias keeps the service response classes apart from the domain types of the same
 * names, such as Grupo, Regra, Uf, Cfop and CaracTrib. Unqualified type names in this class
 * therefore refer to the domain aggregates, and Retorno.X or a fully qualified name refers to the
 * response side.
 */
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using Retorno = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades
{
    /// <summary>
    /// Extensões para projeção entre Grupo (Retorno) e SaneamentoGradeGrupoDto
    /// </summary>
    public static class SaneamentoGradeGrupoProjections
    {
        /// <summary>
        /// Builds the DTO from a service response group. Text fields pass through
        /// HelperString.ToStringEmptyWhenNull, the PIS/COFINS, IPI and rule blocks go through their
        /// own ProjectedAsDto overloads, and the three product code lists go through
        /// ToListEmptyWhenNull.
        /// </summary>
        public static SaneamentoGradeGrupoDto ProjectedAsDto(this Retorno.Grupo grupo)
        {
            // The piscofins and ipi blocks go straight into their extension methods with no null
            // check here. Wrapping the rules in new List copies them right away, so the DTO does
            // not hold a deferred query. A null dadosRt becomes an empty SaneamentoGradeDadosRtDto
            // rather than null.
            var dto = new SaneamentoGradeGrupoDto
            {
                Codigo = grupo.codigo,
                Descricao = HelperString.ToStringEmptyWhenNull(grupo.descricao),
                Ncm = HelperString.ToStringEmptyWhenNull(grupo.ncm),
                Cest = HelperString.ToStringEmptyWhenNull(grupo.cest),
                Lista = HelperString.ToStringEmptyWhenNull(grupo.lista),
                Tipo = HelperString.ToStringEmptyWhenNull(grupo.tipo),
                CodigoAnp = HelperString.ToStringEmptyWhenNull(grupo.codAnp),
                PassivelPrecoMaximoConsumidor = grupo.passivelPMC,
                ImpostoImportacao = grupo.impostoImportacao,
                SaneamentoGradePisCofins = grupo.piscofins.ProjectedAsDto(),
                SaneamentoGradeIpi = grupo.ipi.ProjectedAsDto(),
                Regras = new List<SaneamentoGradeRegraDto>(grupo.regras.ProjectedAsCollectionDto()),
                prodEan = grupo.prodEan.ToListEmptyWhenNull(),
                prodCodImendes = grupo.prodCodImendes.ToListEmptyWhenNull(),
                prodCodInterno = grupo.prodCodInterno.ToListEmptyWhenNull(),
                SaneamentoGradeDadosRt = grupo.dadosRt?.ProjectedAsDto() ?? new SaneamentoGradeDadosRtDto()
            };

            return dto;
        }

        /// <summary>
        /// Turns a sequence of response groups into DTOs. When ToListEmptyWhenNull yields no items,
        /// the result is Enumerable.Empty, not null.
        /// </summary>
        public static IEnumerable<SaneamentoGradeGrupoDto> ProjectedAsCollectionDto(this IEnumerable<Retorno.Grupo> grupos)
        {
            var lista = grupos.ToListEmptyWhenNull();

            if (!lista.Any())
                return Enumerable.Empty<SaneamentoGradeGrupoDto>();

            // Select is deferred, so each enumeration of the returned sequence calls
            // ProjectedAsDto again over lista. Callers that enumerate more than once, or that need
            // a fixed snapshot, should copy it, as the Regras initializer above does with new
            // List.
            return lista.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Builds the domain Grupo aggregate from a response group through the fluent Criar/Com
        /// builders. Nested lists are converted by the MorfarCollection overloads. When a source
        /// list has no items, those overloads return null, so the domain object receives null
        /// rather than an empty list for missing rules, periods and similar lists.
        /// </summary>
        public static Grupo MorfarGrupo(this Retorno.Grupo grupo)
        {
            // A missing piscofins or ipi block still produces a builder object. Its code fields
            // come through ?. as null, and its rates fall back to decimal.Zero through ??. For
            // example, a null piscofins gives AliqPIS 0, RedCofins 0 and Nri null. When dadosRt is
            // null, the ?. chain skips MorfarCollection, ComPeriodos receives null, and a DadosRT
            // is still attached.
            var saneamentoGradeGrupo = Grupo.Criar()
                .ComCodigo(grupo.codigo)
                .ComDescricao(grupo.descricao)
                .ComCest(grupo.cest)
                .ComNcm(grupo.ncm)
                .ComCodAnp(grupo.codAnp)
                .ComLista(grupo.lista)
                .ComTipo(grupo.tipo)
                .ComPassivelPMC(grupo.passivelPMC)
                .ComImpostoImportacao(grupo.impostoImportacao)
                .ComPisCofins(PisCofins.Criar()
                    .ComCstEnt(grupo.piscofins?.cstEnt)
                    .ComCstSai(grupo.piscofins?.cstSai)
                    .ComAliqPIS(grupo.piscofins?.aliqPIS ?? decimal.Zero)
                    .ComAliqCOFINS(grupo.piscofins?.aliqCOFINS ?? decimal.Zero)
                    .ComNri(grupo.piscofins?.nri)
                    .ComAmpLegal(grupo.piscofins?.ampLegal)
                    .ComRedPIS(grupo.piscofins?.redPIS ?? decimal.Zero)
                    .ComRedCofins(grupo.piscofins?.redCofins ?? decimal.Zero))
                .ComIpi(Ipi.Criar()
                    .ComCstEnt(grupo.ipi?.cstEnt)
                    .ComCstSai(grupo.ipi?.cstSai)
                    .ComAliqIPI(grupo.ipi?.aliqIPI ?? decimal.Zero)               
                    .ComCodenq(grupo.ipi?.codenq)
                    .ComEx(grupo.ipi?.ex))
                .ComRegras((IList<Regra>)grupo.regras.MorfarCollection())
                .ComProdEan(grupo.prodEan)
                .ComProdCodImendes(grupo.prodCodImendes)
                .ComProdCodInterno(grupo.prodCodInterno)
                .ComMensagem(grupo.Mensagem)
                .ComDadosRt(DadosRT.Criar()
                    .ComPeriodos((IList<Periodo>)grupo.dadosRt?.periodos.MorfarCollection()));

            return saneamentoGradeGrupo;
        }

        /// <summary>
        /// Converts response rules into domain Regra objects. The ToList is needed because callers
        /// cast the result to IList&lt;Regra&gt;. A lazy Select would fail that cast with an
        /// InvalidCastException, while null casts through to null.
        /// </summary>
        public static IEnumerable<Regra> MorfarCollection(this IEnumerable<Retorno.Regra>regras)
        {
            var regrasCollecion = regras.ToListEmptyWhenNull();

            // An empty or missing input gives null here, unlike the DTO collection methods, which
            // return an empty sequence.
            if (!regrasCollecion.Any())
                return null;

            return regrasCollecion.Select(item => {return item.Morfar();}).ToList();
        }

        /// <summary>
        /// Each rule carries only its UF list. That list goes through the Uf overload of
        /// MorfarCollection, so a rule with no UFs gets null.
        /// </summary>
        public static Regra Morfar(this Retorno.Regra regra)
        {
            return Regra.Criar()
                .ComUFs((IList<Uf>)regra.uFs.MorfarCollection());
        }

        public static IEnumerable<Uf> MorfarCollection(this IEnumerable<Retorno.Uf> ufs)
        {
            var ufsCollecion = ufs.ToListEmptyWhenNull();

            if (!ufsCollecion.Any())
                return null;

            return ufsCollecion.Select(item => { return item.Morfar(); }).ToList();
        }

        /// <summary>
        /// uf.Cfop is read without ?., and the Cfop overload reads cfop.cFOP right away. A UF entry
        /// whose Cfop is null therefore throws a NullReferenceException during conversion.
        /// </summary>
        public static Uf Morfar(this Retorno.Uf uf)
        {
            return Uf.Criar()
                .ComCfop(uf.Cfop.Morfar())
                .ComUf(uf.uf)
                .ComMensagem(uf.mensagem);
        }

        /// <summary>
        /// Keeps the CFOP code together with its tax characteristic entries. If there are none, the
        /// CaracTrib list is null.
        /// </summary>
        public static Cfop Morfar(this Retorno.Cfop cfop)
        {
            return Cfop.Criar()
                .ComCFOP(cfop.cFOP)
                .ComCaracTrib((IList<CaracTrib>)cfop.CaracTrib.MorfarCollection());
        }

        public static IEnumerable<CaracTrib> MorfarCollection(this IEnumerable<Retorno.CaracTrib> caracTribs)
        {
            var caracTribsCollection = caracTribs.ToListEmptyWhenNull();

            if (!caracTribsCollection.Any())
                return null;

            return caracTribsCollection.Select(item => {return item.Morfar();}).ToList();
        }

        /// <summary>
        /// Scalar fields are copied one to one. Protocolo and Convenio must not be null, because
        /// their Morfar overloads read members right away. infPDV is optional and becomes null
        /// through ?.. The Pmpf, precoFabrica and precoMaximoConsumidor lists become null when they
        /// are empty.
        /// </summary>
        public static CaracTrib Morfar(this Retorno.CaracTrib caracTrib)
        {
            var caracTribIMendes = CaracTrib.Criar()
                .ComCodigo(caracTrib.codigo)
                .ComFinalidade(caracTrib.finalidade)
                .ComCodRegra(caracTrib.codRegra)
                .ComCodExcecao(caracTrib.codExcecao)
                .ComCFOP(caracTrib.cFOP)
                .ComCST(caracTrib.cST)
                .ComCSOSN(caracTrib.cSOSN)
                .ComAliqIcmsInterna(caracTrib.aliqIcmsInterna)
                .ComAliqIcmsInterestadual(caracTrib.aliqIcmsInterestadual)
                .ComReducaoBcIcms(caracTrib.reducaoBcIcms)
                .ComReducaoBcIcmsSt(caracTrib.reducaoBcIcmsSt)
                .ComRedBcICMsInterestadual(caracTrib.redBcICMsInterestadual)
                .ComAliqIcmsSt(caracTrib.aliqIcmsSt)
                .ComIVA(caracTrib.iVA)
                .ComIVAAjust(caracTrib.iVAAjust)
                .ComFCP(caracTrib.fCP)
                .ComCodBenef(caracTrib.codBenef)
                .ComPDifer(caracTrib.pDifer)
                .ComPIsencao(caracTrib.pIsencao)
                .ComAntecipado(caracTrib.antecipado)
                .ComDesonerado(caracTrib.desonerado)
                .ComPICMSDeson(caracTrib.pICMSDeson)
                .ComMotDesICMS(caracTrib.motDesICMS)
                .ComIsento(caracTrib.isento)
                .ComPICMSEfet(caracTrib.pICMSEfet)
                .ComPRedBCEfet(caracTrib.pRedBCEfet)
                .ComIndDeduzDeson(caracTrib.indDeduzDeson)
                .ComTpCalcDifal(caracTrib.tpCalcDifal)
                .ComAmpLegal(caracTrib.ampLegal)
                .ComProtocolo(caracTrib.Protocolo.Morfar())
                .ComConvenio(caracTrib.Convenio.Morfar())
                .ComInfPDV(caracTrib.infPDV?.Morfar())
                .ComPmpf((IList<Pmpf>)caracTrib.Pmpf.MorfarCollection())
                .ComPrecoFabrica((IList<precoFabrica>)caracTrib.precoFabrica.MorfarCollection())
                .ComPrecoMaximoConsumidor((IList<precoMaximoConsumidor>)caracTrib.precoMaximoConsumidor.MorfarCollection())
                .ComRegraGeral(caracTrib.regraGeral)
                .ComRegimeEspecial(caracTrib.regimeEspecial);

            return caracTribIMendes;
        }

        /// <summary>
        /// Copies every protocol field as it is. Its validity dates pass straight to the builder,
        /// with no HelperDate conversion as in Periodo.
        /// </summary>
        public static Protocolo Morfar(this Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades.Protocolo protocolo)
        {
            return Protocolo.Criar()
                .ComProtID(protocolo.protID)
                .ComProtNome(protocolo.protNome)
                .ComDescricao(protocolo.descricao)
                .ComDtVigIni(protocolo.dtVigIni)
                .ComDtVigFin(protocolo.dtVigFin)
                .ComIsento(protocolo.isento)
                .ComSubsTrib(protocolo.subsTrib)
                .ComRespTrib(protocolo.respTrib)
                .ComAliqIcmsInterestadual(protocolo.aliqIcmsInterestadual)
                .ComRedBcInterestadual(protocolo.redBcInterestadual)
                .ComAliqEfetiva(protocolo.AliqEfetiva)
                .ComIva(protocolo.iva);
        }

        /// <summary>
        /// Has the same shape as the Protocolo mapping, field for field, with the convention's
        /// identifier and name in place of the protocol's.
        /// </summary>
        public static Convenio Morfar(this Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades.Convenio convenio)
        {
            return Convenio.Criar()
                 .ComConvId(convenio.convId)
                 .ComConvNome(convenio.convNome)
                 .ComDescricao(convenio.descricao)
                 .ComDtVigIni(convenio.dtVigIni)
                 .ComDtVigFin(convenio.dtVigFin)
                 .ComIsento(convenio.isento)
                 .ComSubsTrib(convenio.subsTrib)
                 .ComRespTrib(convenio.respTrib)
                 .ComAliqIcmsInterestadual(convenio.aliqIcmsInterestadual)
                 .ComRedBcInterestadual(convenio.redBcInterestadual)
                 .ComAliqEfetiva(convenio.AliqEfetiva)
                 .ComIva(convenio.iva);
        }

        /// <summary>
        /// The CaracTrib mapping calls this only through ?., so there it runs only when infPDV is
        /// present. It copies the point-of-sale ICMS, CST, CSOSN and PIS/COFINS rate fields.
        /// </summary>
        public static infPDV Morfar(this Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades.infPDV infPdv)
        {
            return infPDV.Criar()
                .ComPICMSPDV(infPdv.pICMSPDV)
                .ComSimbPDV(infPdv.simbPDV)
                .ComCstICMS(infPdv.cstICMS)
                .ComCsosn(infPdv.csosn)
                .ComCstSai(infPdv.cstSai)
                .ComAliqPis(infPdv.aliqPis)
                .ComAliqCofins(infPdv.aliqCofins);
        }

        /// <summary>
        /// Converts the Pmpf entries and returns a List, or null when there are none, so the
        /// IList&lt;Pmpf&gt; cast in the CaracTrib mapping succeeds in both cases.
        /// </summary>
        public static IEnumerable<Pmpf> MorfarCollection(this IEnumerable<Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades.Pmpf> pmpfs)
        {
            var pmpfsCollection = pmpfs.ToListEmptyWhenNull();

            if (!pmpfsCollection.Any())
                return null;

            return pmpfsCollection.Select(item => { return item.Morfar(); }).ToList();
        }

        /// <summary>
        /// Copies the Pmpf code, product code, lock values, amounts, legal basis and validity dates
        /// unchanged.
        /// </summary>
        public static Pmpf Morfar(this Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades.Pmpf pmpf)
        {
            return Pmpf.Criar()
                .ComPmpfCodigo(pmpf.pmpfCodigo)
                .ComProdCodigo(pmpf.prodCodigo)
                .ComPTrava(pmpf.pTrava)
                .ComPTravaAjust(pmpf.pTravaAjust)
                .ComVPmpf(pmpf.vPmpf)
                .ComVMultiplo(pmpf.vMultiplo)
                .ComAmparoLegal(pmpf.amparoLegal)
                .ComDtVigenciaInicial(pmpf.dtVigenciaInicial)
                .ComDtVigenciaFinal(pmpf.dtVigenciaFinal);
        }

        /// <summary>
        /// Works like the Pmpf collection: it returns a materialized List for the IList cast, or
        /// null when empty.
        /// </summary>
        public static IEnumerable<precoFabrica> MorfarCollection(this IEnumerable<Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades.precoFabrica> precosFabrica)
        {
            var precosFabricaCollection = precosFabrica.ToListEmptyWhenNull();

            if (!precosFabricaCollection.Any())
                return null;

            return precosFabricaCollection.Select(item => { return item.Morfar(); }).ToList();
        }

        public static precoFabrica Morfar(this Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades.precoFabrica precoFabrica)
        {
            // The domain type is named in full because the parameter precoFabrica hides the type
            // name inside this method. An unqualified precoFabrica.Criar() would bind to the
            // parameter instance instead of the domain type.
            return Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades.precoFabrica.Criar()
                .ComEan(precoFabrica.ean)
                .ComRegistro(precoFabrica.registro)
                .ComPf(precoFabrica.pf);
        }

        /// <summary>
        /// This overload takes IList rather than IEnumerable, so it binds only where the source
        /// property is typed as an IList of response entries. Like the others, it returns null when
        /// empty.
        /// </summary>
        public static IEnumerable<precoMaximoConsumidor> MorfarCollection(this IList<Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades.precoMaximoConsumidor> precosMaximoConsumidor)
        {
            var precoMaximoConsumidorCollection = precosMaximoConsumidor.ToListEmptyWhenNull();

            if (!precoMaximoConsumidorCollection.Any())
                return null;

            return precoMaximoConsumidorCollection.Select(item => { return item.Morfar(); }).ToList();
        }

        /// <summary>
        /// The parameter is named precoFabrica, but it holds a maximum consumer price entry. Its
        /// pMC value goes to ComPMC along with the EAN and registration.
        /// </summary>
        public static precoMaximoConsumidor Morfar(this Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades.precoMaximoConsumidor precoFabrica)
        {
            return Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades.precoMaximoConsumidor.Criar()
                .ComEan(precoFabrica.ean)
                .ComRegistro(precoFabrica.registro)
                .ComPMC(precoFabrica.pMC);
        }

        /// <summary>
        /// Projects a domain Grupo back to the DTO. Unlike the response overload, it fills only
        /// prodEan of the three product lists, so prodCodImendes and prodCodInterno keep the DTO's
        /// initial values. It also passes dadosRt directly, with no fallback to an empty
        /// SaneamentoGradeDadosRtDto.
        /// </summary>
        public static SaneamentoGradeGrupoDto ProjectedAsDto(this Grupo grupo)
        {
            var dto = new SaneamentoGradeGrupoDto
            {
                Codigo = grupo.codigo,
                Descricao = HelperString.ToStringEmptyWhenNull(grupo.descricao),
                Ncm = HelperString.ToStringEmptyWhenNull(grupo.ncm),
                Cest = HelperString.ToStringEmptyWhenNull(grupo.cest),
                Lista = HelperString.ToStringEmptyWhenNull(grupo.lista),
                Tipo = HelperString.ToStringEmptyWhenNull(grupo.tipo),
                CodigoAnp = HelperString.ToStringEmptyWhenNull(grupo.codAnp),
                PassivelPrecoMaximoConsumidor = grupo.passivelPMC,
                ImpostoImportacao = grupo.impostoImportacao,
                SaneamentoGradePisCofins = grupo.piscofins.ProjectedAsDto(),
                SaneamentoGradeIpi = grupo.ipi.ProjectedAsDto(),
                Regras = new List<SaneamentoGradeRegraDto>(grupo.regras.ProjectedAsCollectionDto()),
                prodEan = grupo.prodEan.ToListEmptyWhenNull(),
                SaneamentoGradeDadosRt = grupo.dadosRt.ProjectedAsDto()
            };

            return dto;
        }

        /// <summary>
        /// Has the same empty handling and deferred Select as the response version. The compiler
        /// picks between the two by the element type, domain Grupo or Retorno.Grupo.
        /// </summary>
        public static IEnumerable<SaneamentoGradeGrupoDto> ProjectedAsCollectionDto(this IEnumerable<Grupo> grupos)
        {
            var lista = grupos.ToListEmptyWhenNull();

            if (!lista.Any())
                return Enumerable.Empty<SaneamentoGradeGrupoDto>();

            return lista.Select(ProjectedAsDto);
        }


        /// <summary>
        /// Converts the tax reform periods. It returns a List, or null when there are none, which
        /// matches the IList&lt;Periodo&gt; cast in MorfarGrupo.
        /// </summary>
        public static IEnumerable<Periodo> MorfarCollection(this IEnumerable<MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades.Periodo> periodos)
        {
            var periodosCollection = periodos.ToListEmptyWhenNull();

            if (!periodosCollection.Any())
                return null;

            return periodosCollection.Select(item => { return item.Morfar(); }).ToList();
        }

        /// <summary>
        /// The start and end of validity go through HelperDate.TryToDateTime before reaching the
        /// builder. cbs and ibs must not be null, because their Morfar overloads read members
        /// directly. impostoSeletivo is optional and yields null through ?..
        /// </summary>
        public static Periodo Morfar(this MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades.Periodo periodo)
        {
            var periodoIMendes = Periodo.Criar()
                .ComAnexo(periodo.anexo)
                .ComVigenciaInicial(HelperDate.TryToDateTime(periodo.vigenciaInicial))  
                .ComVigenciaFinal(HelperDate.TryToDateTime(periodo.vigenciaFinal))
                .ComPercentualIcmsUtilizado(periodo.percentualIcmsUtilizado)
                .ComCbs(periodo.cbs.Morfar())
                .ComIbs(periodo.ibs.Morfar())
                .ComImpostoSeletivo(periodo.impostoSeletivo?.Morfar());

            return periodoIMendes;
        }

        /// <summary>
        /// CBS carries a single rate in aliquota, together with its CST, tax classification codes
        /// with descriptions, reductions and legal basis.
        /// </summary>
        public static Cbs Morfar(this MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades.cbs cbs)
        {
            return Cbs.Criar()
                .ComCST(cbs.cst)
                .ComCSTDescricao(cbs.cstDescricao)
                .ComClassificacaoTributaria(cbs.classificacaoTributaria)
                .ComClassificacaoTributariaDescricao(cbs.classificacaoTributariaDescricao)
                .ComAliquota(cbs.aliquota)
                .ComReducao(cbs.reducao)
                .ComReducaoBaseCalculo(cbs.reducaoBaseCalculo)
                .ComAmparoLegal(cbs.amparoLegal);
        }

        /// <summary>
        /// IBS differs from CBS by splitting the rate into aliquotaEstadual and aliquotaMunicipal.
        /// The other fields mirror the CBS mapping.
        /// </summary>
        public static Ibs Morfar(this MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades.ibs ibs)
        {
            return Ibs.Criar()
                .ComCST(ibs.cst)
                .ComCSTDescricao(ibs.cstDescricao)
                .ComClassificacaoTributaria(ibs.classificacaoTributaria)
                .ComClassificacaoTributariaDescricao(ibs.classificacaoTributariaDescricao)
                .ComAliquotaEstadual(ibs.aliquotaEstadual)
                .ComAliquotaMunicipal(ibs.aliquotaMunicipal)
                .ComReducao(ibs.reducao)
                .ComReducaoBaseCalculo(ibs.reducaoBaseCalculo)
                .ComAmparoLegal(ibs.amparoLegal);
        }

        /// <summary>
        /// The selective tax keeps only a rate and a reduction. It has no CST or classification
        /// fields.
        /// </summary>
        public static ImpostoSeletivo Morfar(this MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades.impostoSeletivo impostoSeletivo)
        {
            return ImpostoSeletivo.Criar()
                .ComAliquota(impostoSeletivo.aliquota)
                .ComReducao(impostoSeletivo.reducao);
        }
    }
}
