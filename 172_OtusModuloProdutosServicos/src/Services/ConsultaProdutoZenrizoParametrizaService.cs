/*
 * Looks up a product by barcode through the base lookup, then through the
 * IParametrizaSoftModuleService channel. When the remote call succeeds, AtualizarDto combines it
 * with the base result and the remote DTO is returned.
 */
using System;
using System.Threading.Tasks;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace Otus.Modulo.ProdutosServicos.Services
{
    public class ConsultaProdutoZenrizoParametrizaService : ConsultaProdutoZenrizoService, IConsultaProdutoInclusaoXmlService
    {        
        public override async Task<ProdutoServicoEmpresaDto> Consultar(string codigoBarras)
        {
            var baseDto = await base.Consultar(codigoBarras);

            // Any exception from the remote call or the merge is swallowed, so the base result is
            // returned instead.
            try
            {
                var itemDto = await Service.Canal<IParametrizaSoftModuleService, Task<ProdutoServicoEmpresaDto>>(service => service.ObterProdutoPorCodigoBarras(codigoBarras));
                AtualizarDto(ref itemDto, baseDto);
                return itemDto;
            }
            catch(Exception)
            {
            }

            return baseDto;
        }
    }
}
