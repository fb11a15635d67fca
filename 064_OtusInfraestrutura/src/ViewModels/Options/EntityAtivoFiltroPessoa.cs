using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityAtivoFiltroPessoa<TDto, TService> : EntityOpcao, IEntityAtivosFiltroPessoa<TDto, TService>
        where TDto : class
        where TService : IPessoaModuleService
    {
        public EntityAtivoFiltroPessoa(IWService service) : base(service)
        {
            Tipos = new Lista<KeyValuePair<String, TipoPessoaCadastro>>();
            Tipos.Adicionar(new List<KeyValuePair<String, TipoPessoaCadastro>>()
            {
                new KeyValuePair<String, TipoPessoaCadastro>("todos", TipoPessoaCadastro.PessoaMista)
            });

            foreach (var item in HelperEnum.ObterParDeValoresDescricaoCurta<TipoPessoaCadastro>())
            {
                if (item.Value != TipoPessoaCadastro.PessoaMista)
                {
                    // Each rule hides one type under a system flag. Five types need a flag to be
                    // true, and Cliente is hidden when IsSistemaZenriZoMEI is true. For example,
                    // Veterinario is listed only when IsFarmaciaOrPet holds.
                    if (item.Value == TipoPessoaCadastro.Profissional && (!DadosSistema.IsIndustria))
                        continue;

                    else if (item.Value == TipoPessoaCadastro.Veterinario && (!DadosSistema.IsFarmaciaOrPet))
                        continue;

                    else if (item.Value == TipoPessoaCadastro.Medico && (!DadosSistema.IsFarmaciaOuOtica))
                        continue;

                    else if (item.Value == TipoPessoaCadastro.Cliente && (DadosSistema.IsSistemaZenriZoMEI))
                        continue;

                    else if (item.Value == TipoPessoaCadastro.TransportadoraRTR && (!DadosSistema.IsPostoCombustivel))
                        continue;

                    else if (item.Value == TipoPessoaCadastro.ClienteVendedor && (!DadosSistema.IsFarmaciaOrPetOrOtica))
                        continue;

                    // Only types that passed every flag check reach this line.
                    Tipos.Adicionar(item);
                }
            }

            Tipos.Posicionar(x => x.Value == TipoPessoaCadastro.PessoaMista);
        }

        public Lista<KeyValuePair<String, TipoPessoaCadastro>> Tipos { get; protected set; }

        public override string Descricao { get { return "ativos"; } }

        protected override async Task<IPaginaDto> ExecutarPesquisa(Int16 pagina = 1)
        {
            var objetoPesquisa = new PesquisaDto
            {
                Informacao = new PesquisaPessoaDto
                {
                    TipoPessoaCadastro = Tipos.ItemSelecionado.Value,
                    Informacao = Informacao
                },
                Pagina = pagina,
                Tamanho = RegistrosPorPagina
            };
            // The chosen enum value goes into PesquisaPessoaDto, and the service's PaginaEntityDto
            // is returned as IPaginaDto.
            return await _service.Canal<TService, Task<PaginaEntityDto>>(async service => await service.PesquisarAtivosAsync(objetoPesquisa));
        }
    }
}
