/*
 * Null-object form of ServicoDto. Each overridden property returns a fixed empty value: a Null
 * DTO, an empty string, an empty byte array, or SemAnexo for the annex. Only getters are
 * overridden, so the base setters still run and store the value in the base fields, but reads
 * through these properties ignore it. ServicoPrestadoEmViaPublica is not overridden and keeps
 * behaving as in ServicoDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Setor;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CodigosAtividade;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CodigosFiscaisPrestacaoServico;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.ClassificacoesNacionaisAtividadesEconomicas;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.IndicadoresOperacaoIbsCbs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class ServicoDtoNull : ServicoDto
    {
        public override CfpsDto Cfps
        {
            // A new Null instance is built on every read, so two reads return different objects.
            // Compare by content or type, not by reference.
            get { return new CfpsDtoNull(); }
        }

        public override string Cbo
        {
            get { return string.Empty; }
        }

        public override byte[] Imagem
        {
            // Returns a fresh zero-length array on each read, so a caller that keeps one cannot
            // affect later reads.
            get { return new byte[0]; }
        }

        public override CnaeDto Cnae
        {
            get { return new CnaeDtoNull(); }
        }

        public override IndicadorOperacaoIbsCbsDto IndicadorOperacaoIbsCbs
        {
            get { return new IndicadorOperacaoIbsCbsDtoNull(); }
        }

        public override SetorDto Setor
        {
            get { return new SetorDtoNull(); }
        }

        public override CodigoAtividadeDto CodigoAtividade
        {
            get { return new CodigoAtividadeDtoNull(); }
        }

        public override string DesdobroNacionalCodigoAtividade
        {
            get { return string.Empty; }
        }

        public override string CodigoMunicipalServico
        {
            get { return string.Empty; }
        }

        public override AnexoSimplesNacional AnexoSimplesNacional
        {
            // Fixed at SemAnexo regardless of any value assigned through the inherited setter.
            get { return  AnexoSimplesNacional.SemAnexo; }
        }
    }
}
