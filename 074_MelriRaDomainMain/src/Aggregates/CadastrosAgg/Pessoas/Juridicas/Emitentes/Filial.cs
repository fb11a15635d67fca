/*
 * Declares a branch emitter that adds nothing of its own to Emitente. One constructor forwards
 * every argument to the base constructor, and the other builds an empty instance through the
 * base's parameterless constructor. The long optional parameter list lets callers supply only the
 * registration data they have, leaving nulls, zeros and false elsewhere. Among the defaults, ativo
 * is true, and versao and id take their type defaults.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Metas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EnumHelper = MelriRa.Infrastructure.Crosscutting.Helpers.EnumHelper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes
{
    public class Filial : Emitente
    {
        #region Construtor
        /// <summary>
        /// The argument order here differs from the base call. Here sistema follows cnae, but in
        /// the base call it is passed after registroMunicipal, followed by a literal false that
        /// Filial gives callers no way to set, and then farmacia. When reordering parameters on
        /// either side, keep the base call's positions in step. Positional matching would otherwise
        /// silently swap values of the same type, such as the many strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Filial(string nome, Classificacao classificacao, bool naoProtestar, string cnpj, RamoAtividade ramoAtividade, RegimeTributario regimeTributario, PontoDeVenda pontoDeVenda, string cnae, Sistema sistema, string autorizacaoEspecialSimplificada, Convenio convenio = null, AdministradoraCartao administradoraCartao = null, string nomeFantasia = null, string nomeDoResponsavel = null, string suframa = null, int diaAcerto = 0, byte[] imagem = null, byte[] imagemNfse = null, byte[] imagemMarcaAgua = null, int transparenciaMarcaAgua = 0, string observacao = null, Carteira carteira = null, Cliente cliente = null, Fornecedor fornecedor = null, Transportadora transportadora = null, IEnumerable<Autorizacao> autorizacoes = null, string cpf = null, IEnumerable<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado.ICampoPersonalizado> camposPersonalizado = null, string registroMunicipal = null, Farmacia farmacia = null, bool incentivadorCultural = false, RegimeEspecialTributacao regimeEspecialTributacao = RegimeEspecialTributacao.Nenhum, int regimeApuracaoTributacao = 0, IEnumerable<int> modulosAdicionais = null, bool habilitadoMei = false, IMendes iMendes = null, Infrastructure.Crosscutting.Enum.LocalidadeDistrito localidadeDistrito = Infrastructure.Crosscutting.Enum.LocalidadeDistrito.Nenhum, Seguradora seguradora = null, Segmentacao segmentacao = null, IEnumerable<CreditoServico> creditoServicos = null, bool isProdutorRural = false, int idEntidade = default, Meta meta = null, bool podeReceberDoacaoCashback = false, IndicadorOperacaoConsumidorFinal indicadorOperacao = null, bool isEcommerce = false, bool naoPresencialOutros = false, decimal percentualFunrural = default, bool ativo = true, TimeSpan versao = default, MongoDB.Bson.ObjectId id = default) 
            : base(nome, classificacao, naoProtestar, cnpj, ramoAtividade, regimeTributario, pontoDeVenda, cnae, autorizacaoEspecialSimplificada, convenio, administradoraCartao, nomeFantasia, nomeDoResponsavel, suframa, diaAcerto, imagem, imagemNfse, imagemMarcaAgua, transparenciaMarcaAgua, observacao, carteira, cliente, fornecedor, transportadora, autorizacoes, cpf, camposPersonalizado, registroMunicipal, sistema, false, farmacia, incentivadorCultural, regimeEspecialTributacao, regimeApuracaoTributacao, modulosAdicionais, habilitadoMei, iMendes, localidadeDistrito, seguradora, segmentacao, creditoServicos, isProdutorRural, idEntidade, meta, podeReceberDoacaoCashback, indicadorOperacao, isEcommerce, naoPresencialOutros, percentualFunrural, ativo, versao, id)
        {
        }
        #endregion

        /// <summary>
        /// Implicitly calls Emitente's parameterless constructor; no value is set here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Filial() { }
    }
}
