/*
 * Passes the date and the person type unchanged to the person read repository's birthday query and
 * returns its DTOs with no extra filtering or ordering.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MoreLinq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services;

public class GerenciamentoRotinaDiariaAppService(IPessoaRepositoryRead pessoaRepositoryRead)
    : IGerenciamentoRotinaDiariaAppService
{
    public IEnumerable<AniversarianteDto> ObterAniversariantesDoDia(DateTime data, int tipoPessoa)
    {
        // The time part of data and the meaning of tipoPessoa are decided by the repository.
        return pessoaRepositoryRead.ObterAniversariantesDoDia(data, tipoPessoa);
    }
}
