using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;
using System.Linq;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class EmpresaProjection
    {
        public static EmpresaDigiWeb MorfarEmpresa(this Pessoa empresa, Pessoa matriz)
        {
            // tipo is always the Juridica description, even for a Fisica. CPF/CNPJ goes through
            // RemoveCaracteresAlfanumerico and CEP through ApenasNumeros. Ie, e-mail, telephone,
            // WhatsApp and the first Celulares entry are read with ?., so a missing one sends null
            // instead of failing.
            var result = EmpresaDigiWeb.Criar()
                .ComAtivo(empresa.Ativo)
                .ComExternalCode(empresa.DigiWebExternalCode)
                .Comtipo(TipoPessoa.Juridica.RetornarDescricao())
                .Comnome(empresa.Nome.CopiarTexto(150))
                .Comclassificacao(empresa.Classificacao.Descricao)
                .Comcpf_cnpj(empresa.CpfCnpj.RemoveCaracteresAlfanumerico())
                .Comie(empresa.Carteira.Ie?.Numero)
                .Comendereco_cep(empresa.Carteira.EnderecoPrincipalNacional.Cep.ApenasNumeros())
                .Comendereco_numero(empresa.Carteira.EnderecoPrincipalNacional.Numero)
                .Comendereco_bairro(empresa.Carteira.EnderecoPrincipalNacional.Bairro.CopiarTexto(50))
                .Comendereco_logradouro(empresa.Carteira.EnderecoPrincipalNacional.Logradouro.CopiarTexto(150))
                .Comendereco_complemento(empresa.Carteira.EnderecoPrincipalNacional.Complemento.CopiarTexto(150))
                .Communicipio_id(empresa.Carteira.EnderecoPrincipalNacional.Municipio.CodigoIbge)
                .Compais_id(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Pais.CodigoBacen)
                .Comemail_principal(empresa.Carteira.EmailPrincipal?.Endereco)
                .Comtelefone(empresa.Carteira.TelefonePrincipal?.Numero)
                .Comcelular(empresa.Carteira.Celulares.FirstOrDefault()?.Numero)
                .Comwhatsapp(empresa.Carteira.TelefoneWhatsApp?.Numero)
                .Comobservacao(empresa.Observacao.CopiarTexto(255));

            // matriz_id comes from the matriz argument, not from the Filial, and a null matriz
            // gives a null matriz_id.
            empresa.ToDo<Filial>(filial => { result = result.Commatriz_id(matriz?.DigiWebExternalCode); });
            empresa.ToDo<Fisica>(fisica => { result = result.Comrg(fisica.Rg?.Numero); });

            // restaurante_mesa is true only when RamoAtividade converts to Restaurante with
            // TipoMesaContaCliente MesaTablet. If To<Restaurante> yields null, the lifted
            // comparison is false.
            empresa.ToDo<Emitente>(emitente =>
            {
                result = result.Comramo_atividade(emitente.RamoAtividade.Tipo.RetornarDescricao())
                               .Comrestaurante_mesa(emitente.RamoAtividade.To<Restaurante>()?.TipoMesaContaCliente == TipoMesaContaCliente.MesaTablet);
            });

            // razao_social reuses Nome, the same value already sent as nome, while fantasia comes
            // from NomeFantasia.
            empresa.ToDo<Juridica>(juridica =>
            {
                result = result
                .Comfantasia(juridica.NomeFantasia.CopiarTexto(150))
                .Comrazao_social(juridica.Nome.CopiarTexto(150));
            });

            return result;
        }
    }
}
