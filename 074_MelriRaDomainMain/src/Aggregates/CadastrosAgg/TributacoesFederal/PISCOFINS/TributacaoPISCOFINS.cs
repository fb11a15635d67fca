/*
 * Domain entity holding a PIS/COFINS tax setup, stored in the "TributacoesPISCOFINS" collection,
 * with separate entry and exit settings for each tax. The validating constructor requires a
 * description and all four settings, then registers the description's words as search terms.
 * ChavePis and ChaveCofins build text keys from the exit settings. ObterPISSaida and
 * ObterCOFINSSaida return the stored exit settings, except for NFCe operations, where they take
 * them from a fixed exemption setup built through the factory.
 */
using System;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS
{
   [CollectionName("TributacoesPISCOFINS")]
   public  class TributacaoPISCOFINS : Entity
   {
      #region Construtores

      public TributacaoPISCOFINS(string descricao,
                                 PISCOFINSEntrada pisEntrada,
                                 PISCOFINSEntrada cofinsEntrada,
                                 PISCOFINSSaida pisSaida,
                                 PISCOFINSSaida cofinsSaida,
                                 string observacaoInteresseFisco,
                                 bool ativo = true,
                                 TimeSpan versao = default(TimeSpan),
                                 ObjectId id = default(ObjectId))
         : base(ativo, versao, id)
      {
         // Requires a description of at least one character; each failure message is built from
         // exception_Invalido with the field name and this type's name.
         AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));
         AssertionConcern.AssertArgumentNotNull(pisEntrada, string.Format(Messages.exception_Invalido, "PISEntrada", GetType().Name));
         AssertionConcern.AssertArgumentNotNull(cofinsEntrada, string.Format(Messages.exception_Invalido, "COFINSEntrada", GetType().Name));
         AssertionConcern.AssertArgumentNotNull(pisSaida, string.Format(Messages.exception_Invalido, "PISSaida", GetType().Name));
         AssertionConcern.AssertArgumentNotNull(cofinsSaida, string.Format(Messages.exception_Invalido, "COFINSSaida", GetType().Name));

         Descricao = descricao;
         PISEntrada = pisEntrada;
         COFINSEntrada = cofinsEntrada;

         PISSaida = pisSaida;
         COFINSSaida = cofinsSaida;

         // The observation is not validated and is stored as given, including null.
         ObservacaoInteresseFisco = observacaoInteresseFisco;

         // Splitting with an empty separator array splits on whitespace, so "PIS Isento" adds
         // "PIS" and "Isento" as search terms; consecutive spaces yield empty entries.
         AdicionarInformacaoPesquisa(Descricao.Split(Array.Empty<char>()));
      }

      #endregion

      #region Propriedades

      public virtual string Descricao { get; protected set; }

      public virtual string ObservacaoInteresseFisco { get; protected set; }

      public virtual PISCOFINSEntrada PISEntrada { get; protected set; }

      public virtual PISCOFINSEntrada COFINSEntrada { get; protected set; }

      public virtual PISCOFINSSaida PISSaida { get; protected set; }

      public virtual PISCOFINSSaida COFINSSaida { get; protected set; }

      public virtual string ChavePis
      {
         get
         {
            string naturezaReceita = string.Empty;
            // Only CST 6 appends a revenue-nature code, and only when PISSaida can be viewed as
            // IPisCofinsNaturezaReceita; otherwise the suffix stays empty.
            int cstPIS = PISSaida.CstPISCOFINS.Codigo;
            if (cstPIS.Equals(6))
            {
               var pisCofinsNaturezaReceita = PISSaida.To<IPisCofinsNaturezaReceita>();

               if (pisCofinsNaturezaReceita != null)
                  naturezaReceita = pisCofinsNaturezaReceita.NaturezaReceita.Codigo.ToString();
            }
            // Key is the CST through ToStringLeftZero(2), then the IAliquota percentage (zero when
            // PISSaida has none), then the nature code; e.g. if the CST is padded to "06", with no
            // rate and nature 101 the key is "060101". The percentage uses default decimal
            // formatting, so its text follows the current culture.
            return $"{cstPIS.ToStringLeftZero(2)}{$"{(PISSaida.To<IAliquota>() == null ? decimal.Zero : PISSaida.To<IAliquota>().Percentual)}"}{$"{naturezaReceita}"}";
         }
      }

      public virtual string ChaveCofins
      {
         get
         {
            string naturezaReceita = string.Empty;
            int cstCOFINS = COFINSSaida.CstPISCOFINS.Codigo;
            if (cstCOFINS.Equals(6))
            {
               var pisCofinsNaturezaReceita = COFINSSaida.To<IPisCofinsNaturezaReceita>();

               if (pisCofinsNaturezaReceita != null)
                  naturezaReceita = pisCofinsNaturezaReceita.NaturezaReceita.Codigo.ToString();
            }
            // Same layout as ChavePis, taken from COFINSSaida, so two setups with equal exit
            // settings give equal keys.
            return $"{cstCOFINS.ToStringLeftZero(2)}{$"{(COFINSSaida.To<IAliquota>() == null ? decimal.Zero : COFINSSaida.To<IAliquota>().Percentual)}"}{$"{naturezaReceita}"}";
         }
      }

      #endregion

      #region Métodos

      public virtual PISCOFINSSaida ObterPISSaida(TipoBaseNaturezaOperacao naturezaOperacao)
      {
         // For NFCe the stored PISSaida is ignored and a newly built exemption setup supplies the
         // value on every call.
         return naturezaOperacao != TipoBaseNaturezaOperacao.NFCe ? PISSaida : ObterTributacaoNFCe().PISSaida;
      }

      public virtual PISCOFINSSaida ObterCOFINSSaida(TipoBaseNaturezaOperacao naturezaOperacao)
      {
         // Mirrors ObterPISSaida for COFINS, using the same NFCe exemption setup.
         return naturezaOperacao != TipoBaseNaturezaOperacao.NFCe ? COFINSSaida : ObterTributacaoNFCe().COFINSSaida;
      }

      #endregion

      #region Metodos Privados

      private TributacaoPISCOFINS ObterTributacaoNFCe()
      {
         // Builds a new, unsaved entity each call: entry CST 71 for both taxes, exit CST 7 with
         // revenue nature 101, and every abatement flag off.
         return FluentFactory<TributacaoPISCOFINSFactory>.Init()
                                                .SetarDescricao("PIS COFINS Isenção")
                                                .SetarCodigoCSTPISEntrada(71)
                                                .SetarCodigoCSTCOFINSEntrada(71)
                                                .SetarCodigoCSTPISSaida(7)
                                                .SetarCodigoNaturezaReceitaPISSaida(101)
                                                .SetarCodigoCSTCOFINSSaida(7)
                                                .SetarCodigoNaturezaReceitaCOFINSSaida(101)
                                                .SetarAbaterValorDoTotalLiquidoPISSaida(false)
                                                .SetarAbaterValorDoTotalLiquidoCOFINSSaida(false)
                                                .SetarAbaterIcmsBaseCalculoPisCofinsPISSaida(false)
                                                .SetarAbaterIcmsBaseCalculoPisCofinsCOFINSSaida(false)
                                                .Criar();
      }

      #endregion

      #region Construtores

      /// <summary>
      /// Skips all validation and leaves every property unset; ChavePis, ChaveCofins and the
      /// non-NFCe getters read PISSaida or COFINSSaida, so these must be filled in before use.
      /// </summary>
      public TributacaoPISCOFINS() { }

      #endregion
   }
}
