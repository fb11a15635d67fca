/*
 * Converts a person history record, and its subtypes, into a PessoaDto. ProjectedAs first fills
 * the shared fields, contacts and addresses, and then type-specific steps add the Fisica,
 * Juridica, Emitente and Estrangeiro parts to the same DTO instance. Addresses are mapped through
 * EnderecoHistoricoProjection. The reverse direction does not build a history record from the DTO
 * field by field: it passes the DTO through Morfar(false) and takes the history from the resulting
 * domain person.
 */
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico
{
    public static class PessoaHistoricoProjection
    {
        public static PessoaDto ProjectedPessoaHistoricoAsDto(this PessoaHistorico pessoaHistorico)
        {
            // A missing record becomes the PessoaDtoNull marker, and MorfarPessoaHistorico turns
            // that marker back into null.
            if (pessoaHistorico.IsNull()) return new PessoaDtoNull();

            var pessoaDto = new PessoaDto();
            pessoaHistorico.ProjectedAs(pessoaDto);
            pessoaHistorico.ToDo<FisicaHistorico>(x => x.ProjectedAsFisicaHistorico(pessoaDto));
            pessoaHistorico.ToDo<JuridicaHistorico>(x => x.ProjectedAsJuridica(pessoaDto));
            // This must stay after the JuridicaHistorico step, because ProjectedAsEmitente writes
            // into pessoaDto.Juridica; moved earlier, it would find Juridica as the PessoaDto
            // constructor left it.
            pessoaHistorico.ToDo<EmpresaHistorico>(x => x.ProjectedAsEmitente(pessoaDto));
            pessoaHistorico.ToDo<EstrangeiroHistorico>(x => x.ProjectedAsEstrangeiro(pessoaDto));
            return pessoaDto;
        }

        private static void ProjectedAs(this PessoaHistorico pessoaHistorico, PessoaDto pessoaDto)
        {
            // Id is the referenced person's identifier as text, not an identifier of the history
            // record.
            pessoaDto.Id = pessoaHistorico.PessoaReferencia.ToString();
            pessoaDto.Nome = pessoaHistorico.Nome.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis();
            pessoaDto.Cpf = pessoaHistorico.Cpf.ToStringEmptyWhenNull();
            pessoaDto.CpfCnpj = pessoaHistorico.CpfCnpj.ToStringEmptyWhenNull();
            pessoaDto.CpfCnpjFormatado = pessoaHistorico.CpfCnpjFormatado.ToStringEmptyWhenNull();
            // This is true only when the runtime type is ConsumidorHistorico.
            pessoaDto.ConsumidorReservadoSistema = pessoaHistorico is ConsumidorHistorico;
            pessoaDto.PercentualFunrural = pessoaHistorico.PercentualFunrural;
            // Ie, the phones and the emails below are created only for non-empty values; otherwise
            // the DTO keeps its default for that field.
            if (!string.IsNullOrEmpty(pessoaHistorico.Ie)) { pessoaDto.Ie = new IEDto { Numero = pessoaHistorico.Ie }; }
            
            pessoaDto.Classificacao = ClassificacaoProjection.ProjectedAsDto(pessoaHistorico.Classificacao);
            
            pessoaDto.EnderecoPrincipal = pessoaHistorico.EnderecoPrincipal.ProjectedEnderecoHistoricoAsDto();
            // The selected address defaults to the main one, and the same object is shared. It is
            // replaced further down only when a PessoaHistoricoBase has its own
            // EnderecoSelecionado.
            pessoaDto.EnderecoSelecionado = pessoaDto.EnderecoPrincipal;

            pessoaDto.Cliente = pessoaHistorico.Cliente.ProjectedAsCliente();

            if (!string.IsNullOrEmpty(pessoaHistorico.TelefonePrincipal)) 
            { 
                pessoaDto.TelefonePrincipal = new TelefoneDto { Numero = pessoaHistorico.TelefonePrincipal }; 
            }
            if (!string.IsNullOrEmpty(pessoaHistorico.TelefoneWhatsApp))
            { 
                pessoaDto.TelefoneWhatsApp = new TelefoneDto { Numero = pessoaHistorico.TelefoneWhatsApp };
            }

            if (!string.IsNullOrEmpty(pessoaHistorico.EmailPrincipal)) 
            { 
                pessoaDto.EmailPrincipal = new EnderecoEletronicoDto { Endereco = pessoaHistorico.EmailPrincipal }; 
            }
            if (!string.IsNullOrEmpty(pessoaHistorico.EmailOrcamento)) 
            {
                pessoaDto.EmailOrcamento = new EnderecoEletronicoDto { Endereco = pessoaHistorico.EmailOrcamento }; 
            }

            // Records that are not PessoaHistoricoBase stop here, so their Rntrc, delivery and
            // billing addresses and email and phone lists stay at PessoaDto defaults.
            if (!(pessoaHistorico is PessoaHistoricoBase pessoaHistoricoBase)) return;

            pessoaDto.Rntrc = pessoaHistoricoBase.Rntrc.ToStringEmptyWhenNull();
            pessoaDto.EnderecoEntrega = pessoaHistoricoBase.EnderecoEntrega.ProjectedEnderecoHistoricoAsDto();
            // EnderecoEntregaPrincipal points to the same DTO instance as EnderecoEntrega, not to
            // a copy.
            pessoaDto.EnderecoEntregaPrincipal = pessoaDto.EnderecoEntrega;
            pessoaDto.EnderecoCobranca = pessoaHistoricoBase.EnderecoCobranca.ProjectedEnderecoHistoricoAsDto();

            pessoaDto.EnderecosEntrega = pessoaHistoricoBase.EnderecosEntrega.ProjectedEnderecoHistoricoAsCollectionDto();

            if (pessoaHistoricoBase.EnderecoSelecionado.IsNotNull())
            {
                pessoaDto.EnderecoSelecionado = pessoaHistoricoBase.EnderecoSelecionado.ProjectedEnderecoHistoricoAsDto();
            }
            // Each of these email lists becomes Enumerable.Empty when the source is null or empty;
            // otherwise it becomes a materialized list with one EnderecoEletronicoDto per string,
            // with duplicates kept.
            pessoaDto.EmailsNfe = pessoaHistoricoBase.EmailsNfe?.Any() == true ? pessoaHistoricoBase.EmailsNfe.Select(email => new EnderecoEletronicoDto { Endereco = email }).ToList() : Enumerable.Empty<EnderecoEletronicoDto>();
            pessoaDto.EmailsOrcamento = pessoaHistoricoBase.EmailsOrcamento?.Any() == true ? pessoaHistoricoBase.EmailsOrcamento.Select(email => new EnderecoEletronicoDto { Endereco = email }).ToList() : Enumerable.Empty<EnderecoEletronicoDto>();
            pessoaDto.EmailsPedidoVenda = pessoaHistoricoBase.EmailsPedidoVenda?.Any() == true ? pessoaHistoricoBase.EmailsPedidoVenda.Select(email => new EnderecoEletronicoDto { Endereco = email }).ToList() : Enumerable.Empty<EnderecoEletronicoDto>();
            pessoaDto.EmailsOrdemServico = pessoaHistoricoBase.EmailsOrdemServico?.Any() == true ? pessoaHistoricoBase.EmailsOrdemServico.Select(email => new EnderecoEletronicoDto { Endereco = email }).ToList() : Enumerable.Empty<EnderecoEletronicoDto>();
            pessoaDto.EmailsPedidoCompra = pessoaHistoricoBase.EmailsPedidoCompra?.Any() == true ? pessoaHistoricoBase.EmailsPedidoCompra.Select(email => new EnderecoEletronicoDto { Endereco = email }).ToList() : Enumerable.Empty<EnderecoEletronicoDto>();
            // Null phone numbers are dropped: ["9999", null] gives one TelefoneDto, and a list of
            // only nulls gives an empty sequence instead of an empty list.
            pessoaDto.Celulares = pessoaHistoricoBase.Celulares != null && pessoaHistoricoBase.Celulares.Any(x => x != null) ? pessoaHistoricoBase.Celulares.Where(x => x != null).Select(numero => new TelefoneDto { Numero = numero.ToStringEmptyWhenNull() }).ToList() : Enumerable.Empty<TelefoneDto>();

        }

        private static void ProjectedAsFisicaHistorico(this FisicaHistorico fisicaHistorico, PessoaDto pessoaDto)
        {
            // The record is tested again here, so a null yields no FisicaDto and leaves
            // pessoaDto.Fisica unchanged.
            if (fisicaHistorico.IsNull()) return;

            pessoaDto.Fisica = new FisicaDto
            {
                Vendedor = fisicaHistorico.Vendedor.ProjectedAsColaboradorHistoricoDto(),
                Tecnico = fisicaHistorico.Tecnico.ProjectedAsTecnicorHistoricoDto(),
                Rg = RGProjection.ProjectedAsDto(fisicaHistorico.Rg)
            };
        }

        private static void ProjectedAsJuridica(this JuridicaHistorico juridicaHistorico, PessoaDto pessoaDto)
        {
            if (juridicaHistorico.IsNull()) return;

            // NomeFantasia gets the same cleanup of non-printable characters as Nome in
            // ProjectedAs.
            pessoaDto.Juridica = new JuridicaDto
            {
                NomeFantasia = juridicaHistorico.NomeFantasia.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                Cnpj = juridicaHistorico.Cnpj.ToStringEmptyWhenNull(),
                Suframa = juridicaHistorico.Suframa.ToStringEmptyWhenNull(),
                RegistroMunicipal = juridicaHistorico.RegistroMunicipal.ToStringEmptyWhenNull(),
                Convenio = juridicaHistorico.Convenio.ProjectedAsConvenioHistoricoDto(),
                Seguradora = juridicaHistorico.Seguradora.ProjectedAsSeguradoraHistoricoDto()
            };
        }

        private static void ProjectedAsEmitente(this EmpresaHistorico empresaHistorico, PessoaDto pessoaDto)
        {
            if (empresaHistorico.IsNull()) return;
            // This assigns to a property of pessoaDto.Juridica, so it relies on
            // ProjectedAsJuridica having already created that object for the same record.
            pessoaDto.Juridica.Emitente = new EmitenteDto
            {
                RegimeTributario = empresaHistorico.RegimeTributario.ProjectedAsDto(),
                Cnae = empresaHistorico.Cnae.ToStringEmptyWhenNull(),
                RamoAtividade = empresaHistorico.RamoAtividade.ProjectedAsDto(),
                PontoDeVenda = empresaHistorico.PontoDeVenda.ProjectedAsDto(),
                IsMatriz = empresaHistorico.IsMatriz,
                IncentivadorCultural = empresaHistorico.IncentivadorCultural,
                RegimeEspecialTributacao = empresaHistorico.RegimeEspecialTributacao,
                RegimeApuracaoTributacao = empresaHistorico.RegimeApuracaoTributacao,
                LocalidadeDistrito = empresaHistorico.LocalidadeDistrito,
                IsProdutorRural = empresaHistorico.IsProdutorRural,
                IdEntidade = empresaHistorico.IdEntidade
            };
        }

        private static void ProjectedAsEstrangeiro(this EstrangeiroHistorico estrangeiroHistorico, PessoaDto pessoaDto)
        {
            if (estrangeiroHistorico.IsNull()) return;
            // Only IdEstrangeiro is carried over, as an empty string when it is missing.
            pessoaDto.Estrangeiro = new EstrangeiroDto {
                IdEstrangeiro = estrangeiroHistorico.IdEstrangeiro.ToStringEmptyWhenNull()
            };
        }

        public static PessoaHistorico MorfarPessoaHistorico(this PessoaDto pessoaDto)
        {
            // PessoaDtoNull comes back as null. Any other DTO is first converted with
            // Morfar(false), and its history is then obtained by calling MorfarPessoaHistorico on
            // the result of that conversion.
            return pessoaDto.Is<PessoaDtoNull>() ? null : pessoaDto
                .Morfar(false)
                .MorfarPessoaHistorico();
        }

        public static PessoaHistorico MorfarPessoaHistorico(this Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa pessoa)
        {
            // A null person gives null; otherwise the history comes from the person's own
            // ObterPessoaHistorico.
            return pessoa.IsNull() ? null : pessoa.ObterPessoaHistorico();
        }
    }
}
