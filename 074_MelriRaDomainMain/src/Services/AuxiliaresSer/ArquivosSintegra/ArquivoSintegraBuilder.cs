/*
 * Builds the lines of a national Sintegra magnetic file for one issuing company over a date range.
 * The private constructor creates a single SintegraDefault and fills registers 10, 11 and 90 in
 * it. Each chained Com method then adds records to that same object, either through the static
 * register generators or by passing it to a sub-builder. Init must come first and Build last,
 * because Build saves the file and returns its content.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    public class ArquivoSintegraBuilder
    {
        /// <summary>
        /// The one file object shared by every Com method and sub-builder; each writes its records
        /// into it.
        /// </summary>
        private readonly SintegraDefault _arquivoSintegra;

        private ArquivoSintegraBuilder(Emitente empresa, DateTime dataInicial, DateTime dataFinal,
            Finalidade finalidade, UF ufArquivo)
        {
            // The factory's Versao supplies the SintegraDefault for the national layout that all
            // later steps fill.
            _arquivoSintegra = new ArquivoFactory<SintegraFactory<SintegraArquivoNacional>>().Arquivo.Versao;

            // Registers 10 and 11 are filled from the company's data, and the period, structure
            // code and purpose below are then set on Registro10.
            ArquivoSintegraRegistro10e11.GerarRegistro10e11(_arquivoSintegra, empresa);

            _arquivoSintegra.Registro10.DataInicial = dataInicial;
            _arquivoSintegra.Registro10.DataFinal = dataFinal;
            _arquivoSintegra.Registro10.CodigoDaIdentificacaoDaEstruturaDoArquivoMagneticoEntregue =
                IdentificacaoDaEstruturaDoArquivoMagneticoEntregue.Terceiro;

            // Other-state nature applies only when ufArquivo is given and its Sigla differs from
            // the UF of the company's main address. For example, a company in SP with ufArquivo MG
            // gets DeOutraUnidadeDaFederacao, while SP or null gets Interna.
            _arquivoSintegra.Registro10.CodigoDaIdentificacaoDaNaturezaDasOperacoesInformadas =
                ufArquivo != null && ufArquivo.Sigla != empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla
                    ? DescricaoDoCodigoDaNaturezaDasOperacoes.DeOutraUnidadeDaFederacao
                    : DescricaoDoCodigoDaNaturezaDasOperacoes.Interna;

            _arquivoSintegra.Registro10.CodigoDaFinalidadeDoArquivoMagnetico = finalidade;

            // The closing register 90 identifies the company by its CPF/CNPJ and state
            // registration number.
            _arquivoSintegra.Registro90.Cgcmf = empresa.CpfCnpj;
            _arquivoSintegra.Registro90.InscricaoEstadual = empresa.Carteira.Ie.Numero;
        }
        /// <summary>
        /// Public entry point that converts the Pessoa with To&lt;Emitente&gt;() and leaves all
        /// setup to the constructor.
        /// </summary>
        public static ArquivoSintegraBuilder Init(Pessoa empresa, DateTime dataInicial, DateTime dataFinal,
            Finalidade finalidade, UF ufArquivo)
        {
            return new ArquivoSintegraBuilder(empresa.To<Emitente>(), dataInicial, dataFinal, finalidade, ufArquivo);
        }

        public virtual ArquivoSintegraBuilder ComInutilizacoes(IEnumerable<Inutilizacao> inutilizacoes)
        {
            // Each Inutilizacao becomes a register 50 entry; Parallel.ForEach handles the items
            // concurrently, in no fixed order.
            Parallel.ForEach(inutilizacoes, a => ArquivoSintegraRegistro50.GerarRegistro50(a, _arquivoSintegra));
            return this;
        }

        public virtual ArquivoSintegraBuilder ComDocumentosFiscais(ArquivoSintegraBuilderDocumentoFiscal builder)
        {
            builder.Build(_arquivoSintegra);

            return this;
        }

        public virtual ArquivoSintegraBuilder ComECF(ArquivoSintegraBuilderECF builder)
        {
            builder.Build(_arquivoSintegra);

            return this;
        }

        public virtual ArquivoSintegraBuilder ComMovimentacoesCtrc(
            IEnumerable<MovimentacaoCtrc> movimentacaoCtrcs)
        {
            // Transport-bill movements feed register 70, the same register the electronic bills
            // below use.
            Parallel.ForEach(movimentacaoCtrcs, a => ArquivoSintegraRegistro70.GerarRegistro70(a, _arquivoSintegra));
            return this;
        }

        public virtual ArquivoSintegraBuilder ComConhecimentosTransporteEletronico(
            IEnumerable<ConhecimentoTransporteEletronico> conhecimentosTransporteEletronico)
        {
            Parallel.ForEach(conhecimentosTransporteEletronico,
                a => ArquivoSintegraRegistro70.GerarRegistro70(a, _arquivoSintegra));
            return this;
        }

        public virtual ArquivoSintegraBuilder ComDeclaracoesExportacao(
            ArquivoSintegraBuilderDeclaracoesExportacao builder)
        {
            builder.Build(_arquivoSintegra);

            return this;
        }

        public virtual ArquivoSintegraBuilder ComRegistro88Ean(bool gerarRegistro88Ean)
        {
            // Only sets the flag on Registro10 and adds no record here, so it must be called
            // before Build runs Salvar.
            _arquivoSintegra.Registro10.EscriturarRegistro88Ean = gerarRegistro88Ean;
            return this;
        }

        public virtual ArquivoSintegraBuilder ComInventario(ArquivoSintegraBuilderInventario builder)
        {
            builder.Build(_arquivoSintegra);

            return this;
        }

        public virtual ArquivoSintegraBuilder ComRegistro75(ArquivoSintegraBuilderRegistro75 builder)
        {
            builder.Build(_arquivoSintegra);

            return this;
        }

        public virtual IEnumerable<string> Build()
        {
            // Salvar produces the file content, so ConteudoDoArquivo is read after it and holds
            // whatever the earlier Com calls added.
            _arquivoSintegra.Salvar();
            return _arquivoSintegra.ConteudoDoArquivo;
        }
    }
}
