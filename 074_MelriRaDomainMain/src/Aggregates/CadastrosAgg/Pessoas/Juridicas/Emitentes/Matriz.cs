/*
 * Declares Matriz as a thin subclass of Emitente that adds no state or behavior of its own. Its
 * large constructor takes registration, tax, image and relationship data, most of it optional, and
 * forwards everything to the Emitente constructor. The only choices made here are the defaults of
 * the optional parameters and one fixed argument passed to the base. The parameterless constructor
 * relies entirely on the parameterless Emitente constructor.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Metas;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Model.AdministradorasCartoes;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes
{
    public class Matriz : Emitente
    {
        /// <summary>
        /// The base call does not follow this signature's order. Sistema is taken ninth here but
        /// forwarded after registroMunicipal, followed by the literal true, which every Matriz
        /// receives and no caller can override. When editing either signature, match positions by
        /// name: many neighbours share types (string, bool, int), so a shift would compile while
        /// assigning wrong fields. Defaults are ativo true, zero for diaAcerto,
        /// transparenciaMarcaAgua, regimeApuracaoTributacao, idEntidade and percentualFunrural,
        /// NenhumRegime and NaoInformado for the enums, and default values for versao and id.
        /// </summary>
        public Matriz(string nome, Classificacao classificacao, bool naoProtestar, string cnpj, RamoAtividade ramoAtividade,
            RegimeTributario regimeTributario, PontoDeVenda pontoDeVenda, string cnae, Sistema sistema, string autorizacaoEspecialSimplificada,
            Convenio convenio = null, AdministradoraCartao administradoraCartao = null, string nomeFantasia = null,
            string nomeDoResponsavel = null, string suframa = null, int diaAcerto = 0, byte[] imagem = null, byte[] imagemNfse = null, byte[] imagemMarcaAgua = null, int transparenciaMarcaAgua = 0,
            string observacao = null, Carteira carteira = null, Cliente cliente = null, Fornecedor fornecedor = null,
            Transportadora transportadora = null, IEnumerable<Autorizacao> autorizacoes = null, string cpf = null, IEnumerable<ICampoPersonalizado> camposPersonalizado = null, string registroMunicipal = null,
            Farmacia farmacia = null, bool incentivadorCultural = false, RegimeEspecialTributacao regimeEspecialTributacao = RegimeEspecialTributacao.NenhumRegime,
            int regimeApuracaoTributacao = 0, IEnumerable<int> modulosAdicionais = null, bool habilitadoMei = false, IMendes iMendes = null, LocalidadeDistrito localidadeDistrito = LocalidadeDistrito.NaoInformado,
            Seguradora seguradora = null, Segmentacao segmentacao = null, IEnumerable<CreditoServico> creditoServicos = null, bool isProdutorRural = false, int idEntidade = 0,
            Meta meta = null, bool podeReceberDoacaoCashback = false, IndicadorOperacaoConsumidorFinal indicadorOperacao = null, bool isEcommerce = false, bool naoPresencialOutros = false, decimal percentualFunrural = 0, 
            bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(nome, classificacao, naoProtestar, cnpj, ramoAtividade, regimeTributario, pontoDeVenda, cnae, autorizacaoEspecialSimplificada,
                convenio, administradoraCartao, nomeFantasia,
                nomeDoResponsavel, suframa, diaAcerto, imagem, imagemNfse, imagemMarcaAgua, transparenciaMarcaAgua, observacao, carteira, cliente, fornecedor, transportadora,
                autorizacoes, cpf, camposPersonalizado, registroMunicipal, sistema, true, farmacia,
                incentivadorCultural, regimeEspecialTributacao, regimeApuracaoTributacao, modulosAdicionais, habilitadoMei, iMendes, localidadeDistrito, 
                seguradora, segmentacao, creditoServicos, isProdutorRural, idEntidade, meta, podeReceberDoacaoCashback, indicadorOperacao, isEcommerce, naoPresencialOutros, 
                percentualFunrural, ativo, versao, id)
        {            
        }

        /// <summary>
        /// Implicitly calls the parameterless Emitente constructor and sets nothing, so all state
        /// comes from that base constructor.
        /// </summary>
        public Matriz()
        {
           
        }
    }

}
