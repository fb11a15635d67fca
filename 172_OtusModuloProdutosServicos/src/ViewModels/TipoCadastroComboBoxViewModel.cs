/*
 * Fills the product-registration type combo box with TipoCadastro entries, each built from the
 * same ProdutoServicoEmpresaDto and collaborators, and chooses the starting selection. For a
 * transient DTO, the offered types depend on which systems DadosSistema.PodeExecutarFuncao accepts
 * and on the flags IsRestauranteOuHotel, IsPostoCombustivel and IsMatrizFilialIndustria. For a
 * saved record, a product with normal stock and type Normal gets a similar but narrower set, while
 * any other saved record gets only the entry for its current Tipo. Dispose releases every added
 * entry before the base list.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposProdutoANP;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.CEST;
using Otus.Infraestrutura.Models;
using Otus.Modulo.ProdutosServicos.ViewModels.TiposCadastro;
using System;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class TipoCadastroComboBoxViewModel : MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<TipoCadastro>
    {
        /// <summary>
        /// validarIdentificadores and cestService are passed to every type except TipoServico,
        /// which takes only the DTO and the matriz flag; service reaches ProdutoProduzido alone.
        /// </summary>
        public TipoCadastroComboBoxViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto,
                                             Boolean empresaIsMatriz,
                                             Action<String> validarIdentificadores,
                                             ICestService cestService,
                                             IWService service)
        {
            // IsTransient splits construction into two paths that differ both in which types are
            // added and in how the starting selection is made.
            if (produtoServicoEmpresaDto.IsTransient())
            {
                // Any one of these five systems unlocks the basic group. Entries are added in the
                // order written, so Normal is always the first entry when this group is present.
                if (DadosSistema.PodeExecutarFuncao(typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Comercial),
                                                    typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.ZenriZoMEI),
                                                    typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Gerencial),
                                                    typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Administrador),
                                                    typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.AdministradorIndustria)))
                {
                    Adicionar(new Normal(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                    Adicionar(new Glp(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                    Adicionar(new TipoServico(produtoServicoEmpresaDto, empresaIsMatriz));
                    Adicionar(new Vasilhame(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                    Adicionar(new DerivadoPetroleo(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                }

                // This tier needs Gerencial or one of the Administrador systems. Inside it,
                // Medicamento is skipped for restaurants or hotels, Combustivel is added only for
                // fuel stations, and Composicao is added whenever the tier applies.
                if (DadosSistema.PodeExecutarFuncao(typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Gerencial),
                                                    typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Administrador),
                                                    typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.AdministradorIndustria)))
                {
                    if (!DadosSistema.IsRestauranteOuHotel)
                        Adicionar(new Medicamento(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));

                    if (DadosSistema.IsPostoCombustivel)
                        Adicionar(new Combustivel(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));

                    Adicionar(new Composicao(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                }

                // Decomposicao requires Administrador or AdministradorIndustria, a narrower set
                // than the tier above.
                if (DadosSistema.PodeExecutarFuncao(typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Administrador),
                                                    typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.AdministradorIndustria)))
                {
                    Adicionar(new Decomposicao(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                }

                // For new records, ProdutoProduzido depends only on IsMatrizFilialIndustria,
                // independent of the system checks above; the saved-record branch gates it on
                // AdministradorIndustria instead.
                if (DadosSistema.IsMatrizFilialIndustria)
                {
                    Adicionar(new ProdutoProduzido(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService, service));
                }
                // Because && binds tighter than ||, the selection is cleared when Descricao and
                // NcmNbs.Codigo are both blank, or when a TipoProdutoAnp is set while Tipo still
                // holds the enum's default value. Example: a fresh DTO with empty Descricao and
                // Codigo leaves nothing selected, so the user must pick a type.
                if ((String.IsNullOrWhiteSpace(produtoServicoEmpresaDto.ProdutoServico.Descricao) && String.IsNullOrWhiteSpace(produtoServicoEmpresaDto.NcmNbs.Codigo)) ||
                    HelperObject.IsNot<TipoProdutoANPDtoNull>(produtoServicoEmpresaDto.ProdutoServico.Produto.TipoProdutoAnp) &&
                    produtoServicoEmpresaDto.ProdutoServico.Tipo == default(MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico))
                {
                    // A null ItemSelecionado leaves the combo box with no choice made, instead of
                    // positioning on an entry.
                    ItemSelecionado = null;
                }
                else
                {
                    // Looks for the entry whose Tipo equals the DTO's Tipo; if the checks above
                    // did not add that type, the predicate matches no entry.
                    Posicionar(x => x.Tipo == produtoServicoEmpresaDto.ProdutoServico.Tipo);
                }
            }
            else
            {
                // A saved product keeps a choice of types only when its ProdutoEmpresa stock
                // IsNormal and its Tipo is Normal. Compared with new records, this set leaves out
                // TipoServico and Vasilhame.
                if (produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.IsNormal &&
                    produtoServicoEmpresaDto.ProdutoServico.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Normal)
                {
                    // Same five-system gate as for new records, but it adds only Normal, Glp and
                    // DerivadoPetroleo.
                    if (DadosSistema.PodeExecutarFuncao(typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Comercial),
                                                         typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.ZenriZoMEI),
                                                         typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Gerencial),
                                                         typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Administrador),
                                                         typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.AdministradorIndustria)))
                    {
                        Adicionar(new Normal(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                        Adicionar(new Glp(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                        Adicionar(new DerivadoPetroleo(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                    }
                    if (DadosSistema.PodeExecutarFuncao(typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Gerencial),
                                                         typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Administrador),
                                                         typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.AdministradorIndustria)))
                    {
                        if (!DadosSistema.IsRestauranteOuHotel)
                            Adicionar(new Medicamento(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));

                        if (DadosSistema.IsPostoCombustivel)
                            Adicionar(new Combustivel(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));

                        Adicionar(new Composicao(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                    }
                    if (DadosSistema.PodeExecutarFuncao(typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Administrador),
                                                         typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.AdministradorIndustria)))
                    {
                        Adicionar(new Decomposicao(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                    }
                    // Here ProdutoProduzido needs AdministradorIndustria only, rather than
                    // IsMatrizFilialIndustria as for new records.
                    if (DadosSistema.PodeExecutarFuncao(typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.AdministradorIndustria)))
                    {
                        Adicionar(new ProdutoProduzido(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService, service));
                    }
                }
                else
                {
                    // Any other saved record gets the single entry for its stored Tipo. A Tipo
                    // without a case here adds nothing and leaves the list empty.
                    switch (produtoServicoEmpresaDto.ProdutoServico.Tipo)
                    {
                        case MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Normal:
                            Adicionar(new Normal(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                            break;
                        case MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.TipoServico:
                            Adicionar(new TipoServico(produtoServicoEmpresaDto, empresaIsMatriz));
                            break;
                        case MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Medicamento:
                            Adicionar(new Medicamento(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                            break;
                        case MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Composicao:
                            Adicionar(new Composicao(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                            break;
                        case MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Combustivel:
                            Adicionar(new Combustivel(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                            break;
                        case MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Glp:
                            Adicionar(new Glp(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                            break;
                        case MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.DerivadoPetroleo:
                            Adicionar(new DerivadoPetroleo(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                            break;
                        case MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Decomposicao:
                            Adicionar(new Decomposicao(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                            break;
                        case MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Produzido:
                            Adicionar(new ProdutoProduzido(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService, service));
                            break;
                        case MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Vasilhame:
                            Adicionar(new Vasilhame(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService));
                            break;
                    }
                }
                // Both saved-record paths end by matching the stored Tipo. For example, a saved
                // Glp product has only the Glp entry, and that entry is the one the predicate
                // matches.
                Posicionar(x => x.Tipo == produtoServicoEmpresaDto.ProdutoServico.Tipo);
            }
        }

        /// <summary>
        /// Each TipoCadastro entry in Itens is disposed in turn, and base.Dispose runs only after
        /// the loop finishes.
        /// </summary>
        public override void Dispose()
        {
            foreach (var tipoCadastro in Itens)
                tipoCadastro.Dispose();

            base.Dispose();
        }
    }
}
