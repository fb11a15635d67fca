/*
 * Manages queue numbers shown on display panels, stored as one record per panel. Adicionar checks
 * the number against the configured panel count and min/max range. It then deletes earlier records
 * with the same value, creates records for one panel or every panel, and can announce each through
 * Anunciar. Anunciar appends an announced-history entry to the records matching a value and panel.
 * The remaining methods read one record by reference, list recent non-waiting records, or clear
 * everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Senhas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Senhas;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.MovimentacoesModulo {
public class SenhaAppService : ISenhaAppService {
  private readonly IRepositoryBaseWrite<Senha> _senhaRepositoryWrite;
  private readonly IRepositoryRead<Senha> _senhaRepositoryRead;
  private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

  public SenhaAppService(IRepositoryBaseWrite<Senha> senhaRepositoryWrite, IRepositoryRead<Senha> senhaRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead) {
    _senhaRepositoryWrite = senhaRepositoryWrite;
    _senhaRepositoryRead = senhaRepositoryRead;
    _configuracaoRepositoryRead = configuracaoRepositoryRead;
  }

  public async Task<SenhaDto> Adicionar(SenhaDto dto, bool anunciar, IUsuarioIdentity usuarioIdentity) {
    AssertionConcern.AssertArgumentNotNull(dto, "dto");
    AssertionConcern.AssertArgumentTrue(dto.IsTransient(), "dto");

    // The user's configuration supplies, through its Saida section, both the panel count and the
    // allowed number range used below.
    var config = _configuracaoRepositoryRead.Get(usuarioIdentity);
    var auxSaida = config.Saida;

    int qntdPaineisSenha = auxSaida.QuantidadePaineisSenha.Valor;
    // Both checks run before any deletion, so a rejected request leaves stored records untouched.
    if (qntdPaineisSenha <= 0) {
      throw new Exception("Quantidade de painéis de senha do estabelecimento não informado nas Configurações");
    }

    int numMin = auxSaida.NumeroMinimoSenha.Valor;
    int numMax = auxSaida.NumeroMaximoSenha.Valor;
    // Bounds are inclusive: with min 1 and max 999, "999" passes and "1000" throws.
    if (dto.Valor.ToInt() < numMin || dto.Valor.ToInt() > numMax) {
      throw new Exception(string.Format("Senha '{0}' não está entre o intervalo de mínima e máxima definida nas Configurações", dto.Valor));
    }

    //Remove senhas com números iguais que ainda estejam na tabela (podem estar lá caso já tenham sido removidas na TV)
    var spec = (dto.NumeroPainel > 0) ? SenhaSpecification.PorNumeroPainel(SenhaSpecification.PorValor(dto.Valor), dto.NumeroPainel) : SenhaSpecification.PorValor(dto.Valor);
    // Deleting before adding keeps only the new records for this value; with no panel given, the
    // spec matches the value on every panel.
    var senhasParaRemover = _senhaRepositoryRead.Find(spec);
    _senhaRepositoryWrite.Delete(senhasParaRemover);

    //Adiciona as novas senhas, uma por painel
    var senhas = new List<Senha>();
    if (dto.NumeroPainel > 0) {
      senhas.Add(SenhaProjection.Morfar(dto, dto.NumeroPainel, usuarioIdentity.NomeUsuario));
    }
    else {
      // Panels are numbered from 1, so with 3 panels and NumeroPainel 0 this builds records for
      // panels 1, 2 and 3.
      for (int i = 1; i <= qntdPaineisSenha; i++) {
        senhas.Add(SenhaProjection.Morfar(dto, i, usuarioIdentity.NomeUsuario));
      }
    }
    _senhaRepositoryWrite.Add(senhas);

    if (anunciar) {
      foreach (Senha senha in senhas) {
        // Anunciar finds each record again by value and panel instead of using this in-memory
        // instance.
        await Anunciar(SenhaProjection.ProjectedAsDto(senha), usuarioIdentity);
      }
    }

    // Returns the first created record, which is panel 1 when all panels were filled.
    return await Task.Factory.StartNew(() => SenhaProjection.ProjectedAsDto(senhas.FirstOrDefault()));
  }

  public async Task<SenhaDto> Anunciar(SenhaDto dto, IUsuarioIdentity usuarioIdentity) {
    //Recupero as senhas base que serão alteradas, e em seguida, adiciono o histórico de alteração de situação
    var senhasBase = _senhaRepositoryRead.Find(SenhaSpecification.PorNumeroPainel(SenhaSpecification.PorValor(dto.Valor), dto.NumeroPainel));
    foreach (Senha senha in senhasBase) {
      senha.AdicionarHistorico(FluentFactory<HistoricoSenhaFactory>.Init()
        .SetarSituacaoSenha(new Anunciada())
        .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
        .SetarObservacao("Senha anunciada").Criar());
    }

    _senhaRepositoryWrite.Update(senhasBase);

    return await Task.Factory.StartNew(() => SenhaProjection.ProjectedAsDto(senhasBase.FirstOrDefault()));
  }

  public Task<SenhaDto> ConsultarSituacao(string senhaReferencia) {
    // The reference string is converted by HelperObjectId.TryParseReferencia before the lookup by
    // Id.
    return Task.Factory.StartNew(() => SenhaProjection.ProjectedAsDto(_senhaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(senhaReferencia))));
  }

  public Task<IEnumerable<SenhaDto>> ObterUltimasSenhas(int numeroRegistros) {
    // Records still in the Aguardando situation are excluded. The rest are ordered newest-first by
    // Id and cut to numeroRegistros after Find returns.
    return Task.Factory.StartNew(() => SenhaProjection.ProjectedAsCollectionDto(_senhaRepositoryRead.Find(SenhaSpecification.PorSituacaoDiferente<Aguardando>()).OrderByDescending(x => x.Id).Take(numeroRegistros).ToList()));
  }

  public void ExcluirTodas() {
    // Removes every record, whatever its panel or situation.
    _senhaRepositoryWrite.DeleteAll();
  }
}
}
