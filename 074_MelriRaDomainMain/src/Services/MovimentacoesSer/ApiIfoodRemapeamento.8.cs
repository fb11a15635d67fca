/*
 * Remaps the external codes of menu options (complements) against a list of requested codes, and
 * counts and records each change that succeeds. Each option is flattened from the menu's option
 * groups and matched by product id, and unchanged codes are skipped. The remap itself deletes the
 * option from its group and re-adds it with the new code, restoring the old code if the re-add
 * throws.
 */
using MelriRa.Domain.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Options;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodRemapeamento
    {
        public async Task RemapearComplementosAsync(CardapioIfood cardapio, List<RemapeamentoComplementoIfoodDto> complementos, ResultadoRemapeamentoIfoodDto resultado, IfoodRemapeamento historico)
        {
            // A product listed in several groups is kept once, paired with the first group it
            // appears in, so only that group's option is remapped.
            var opcoes = ObterGruposOpcoes(cardapio)
                .SelectMany(g => g.options.Select(o => new { Grupo = g, Opcao = o }))
                .GroupBy(c => c.Opcao.productId)
                .Select(g => g.First());

            foreach(var opcao in opcoes)
            {
                var complemento = complementos.FirstOrDefault(c => c.ProductId == opcao.Opcao.productId);

                if (complemento.IsNull())
                    continue;

                // Skips options whose external code already matches, avoiding a needless delete
                // and re-add.
                if (opcao.Opcao.externalCode == complemento.Codigo)
                    continue;

                var sucesso = await RequestTask(resultado, $"Complemento {opcao.Opcao.name} ({opcao.Grupo.name})", async () =>
                {
                    await RemapearComplementoAsync(opcao.Grupo.id, opcao.Opcao, complemento.Codigo);
                });

                // Failed remaps are neither counted nor recorded in the history.
                if (!sucesso)
                    continue;

                resultado.Complementos++;

                historico.Registrar(TipoAlteracaoRemapeamentoIfood.Opcao, $"{opcao.Opcao.name} ({opcao.Grupo.name})", opcao.Opcao.externalCode, null, null, opcao.Opcao.productId, opcao.Grupo.id, null);
            }
        }

        private async Task RemapearComplementoAsync(string optionGroupId, CategoryItemOptions opcao, string codigo)
        {
            // The delete runs outside the try, so if it throws nothing is re-added.
            await _apiIfood.Delete(DeleteOption.Criar().ComMerchantId(_merchantId).ComOptionGroupId(optionGroupId).ComProductId(opcao.productId));
            try
            {
                await AdicionarComplementoAsync(optionGroupId, opcao, codigo);
            }
            catch (Exception ex)
            {
                // Captures the exception so it can be rethrown after the restore with its original
                // stack trace.
                var edi = ExceptionDispatchInfo.Capture(ex);

                // Re-adds the option with its previous external code.
                await AdicionarComplementoAsync(optionGroupId, opcao, opcao.externalCode);

                edi.Throw();
            }
        }
    }
}
