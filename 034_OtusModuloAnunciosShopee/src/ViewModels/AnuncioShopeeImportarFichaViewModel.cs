/*
 * Dialog for importing a Shopee listing. Confirming records the form's DTO, but only when the form
 * is valid, and then closes the view. On return navigation, a DTO is handed back under
 * "DtoIncluir" if that recording happened. Closing asks for no confirmation, and the return
 * handler is detached in Dispose.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System;
using System.Windows.Input;

namespace Otus.Modulo.AnunciosShopee.ViewModels;

public class AnuncioShopeeImportarFichaViewModel : FichaBase<AnuncioDto, AnuncioShopeeImportarViewModel>
{
	public AnuncioShopeeImportarFichaViewModel() : base("Importar anúncio")
	{
        // The command stays disabled until Formulario exists and is valid.
        AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
        ParametroRetornado += OnParametroRetornado;

		DisableConfirmOnClose();
    }

    /// <summary>
    /// Set only by a valid Adicionar. OnParametroRetornado uses it as a flag and rebuilds the DTO
    /// it sends from Formulario.
    /// </summary>
    private AnuncioDto _parametro;

    private void OnParametroRetornado(object sender, NavigationContext navigationContext)
	{
        if (!_parametro.IsNull())
            navigationContext.Parameters.Add("DtoIncluir", ((MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IFormularioEntity)Formulario).ToDto<AnuncioDto>());
    }

    private void Adicionar()
    {
        try
        {
            if (Formulario.Valido)
            {
                _parametro = ((MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IFormularioEntity)Formulario).ToDto<AnuncioDto>();
            }

            // The view closes whether or not the form was valid; an invalid form simply leaves
            // _parametro null.
            this.FecharView();
        }
        catch (Exception ex)
        {
            ex.ShowLastException("", false, false);
        }
    }

    private bool PodeAdicionar() => (Formulario is not null && Formulario.Valido);

    public override void Dispose()
    {
        ParametroRetornado -= OnParametroRetornado;
        base.Dispose();
    }

    public ICommand AdicionarCommand { get; set; }
}
